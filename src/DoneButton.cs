/*
 * Saves the typed name to all avatars and deactivates the current active avatar. It then activates
 * the one chosen by the parent selector and loads MainMenu for a first-time player or Options
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using EpicWin;

public class DoneButton : MonoBehaviour
{

	void OnTouchUp ()
	{
		bool newPlayer = false;

		AvatarRepository.updateName (GameObject.Find ("nameText").GetComponent<Text> ().text);

		AvatarStat currentAv = AvatarRepository.GetActiveAvatar ();
		if (currentAv != null) {
			currentAv.Active = false;
			AvatarRepository.updateAvatar (currentAv);
		} else {
			newPlayer = true;
		}

		currentAv = AvatarRepository.GetAvatar (this.GetComponentInParent<AvatarSelect> ().Id);
		currentAv.Active = true;
		AvatarRepository.updateAvatar (currentAv);

		Application.LoadLevel (newPlayer ? "MainMenu" : "Options");

	}
}
