/*
 * Marks one avatar choice as selected. On start that is the active avatar's entry, or Id 0 when
 * none is active. A touch clears every sibling's marker before showing its own.
 */
using UnityEngine;
using EpicWin;

public class AvatarSelect : MonoBehaviour
{
	public int Id;

	void Start ()
	{
		AvatarStat avatar = AvatarRepository.GetActiveAvatar ();
		if (avatar != null && avatar.Avatar_ID == Id) {
			toggle (true);
		}
		if (avatar == null && Id == 0) {
			toggle (true);
		}
	}

	void OnTouchUp ()
	{
		foreach (AvatarSelect avatar in this.transform.parent.GetComponentsInChildren<AvatarSelect>()) {
			avatar.toggle (false);	
		}
		toggle (true);
	}

	void toggle (bool b)
	{
		this.transform.Find ("Done").gameObject.SetActive (b);
		this.transform.Find ("selected").gameObject.SetActive (b);
	}
}
