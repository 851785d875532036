/*
 * Fills the name field with the active avatar's name, or a default when none is active.
 */
using UnityEngine;
using UnityEngine.UI;
using EpicWin;

public class NameText : MonoBehaviour
{
	void Start ()
	{
		AvatarStat avatar = AvatarRepository.GetActiveAvatar ();
		this.GetComponent<InputField> ().text = avatar == null ? "Epic Warrior" : avatar.AvatarName;
	}
}
