/*
 * Hides this menu object on start while no avatar is active.
 */
using UnityEngine;
using EpicWin;

public class ChangeAvatarMenu : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		AvatarStat avatar = AvatarRepository.GetActiveAvatar ();
		if (avatar == null) {
			this.gameObject.SetActive (false);
		}
	}
}
