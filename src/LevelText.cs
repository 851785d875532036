/*
 * Shows the overall level of the avatar whose Id the parent selector holds.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelText : MonoBehaviour
{
	void Start ()
	{
		this.gameObject.GetComponent<Text> ().text = "Level " + AvatarRepository.GetAvatar (this.gameObject.GetComponentInParent<AvatarSelect> ().Id).XP_Currentlevel;
	}
}
