using UnityEngine;

public class MainMenuLoader : MonoBehaviour {

	bool isMainMenuLoaded;

	// Update is called once per frame
	void Update () {
		// isMainMenuLoaded is never set, so the load is requested every frame until the scene
		// changes.
		if (!isMainMenuLoaded) {
			Application.LoadLevel ("MainMenu");  
		}
	}
}
