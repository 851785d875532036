/*
 * Saves the edited task, returns to the main menu and shows an ad.
 */
using UnityEngine;
using EpicWin;

public class OKButton : MonoBehaviour {

	private void OnTouchUp(Touch touch) {
		EditTaskControl.Save();
		Application.LoadLevel("MainMenu");
        AdManager.showAd();
	}
}
