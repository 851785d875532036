/*
 * On touch, stops and hides the level-up animation. It then plays the loot-found animation with
 * its sound if one is pending, or goes to the profile scene.
 */
using UnityEngine;

public class LevelUpAnimation : MonoBehaviour {
	
	public bool LootFoundPending { get; set; }

	private void OnTouchUp()
	{
		transform.parent.GetComponent<Animator> ().SetBool ("Move", false);
		gameObject.SetActive (false);
		if (LootFoundPending) {
			// Transform.Find also finds the inactive LootFound, which GameObject.Find skips.
			GameObject lootFoundAnimationObject = GameObject.Find ("Animations").transform.Find ("LootFound").gameObject;
			AudioControl.PlayLootFoundAudio ();
			lootFoundAnimationObject.SetActive (true);
			lootFoundAnimationObject.GetComponent<Animator> ().SetBool ("Move", true);
			LootFoundPending = false;
		} else if (Application.loadedLevelName != "ProfileScene") {
			Application.LoadLevel("ProfileScene");
		}
	}
}
