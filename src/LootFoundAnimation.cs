/*
 * On touch, stops the animation and loads the Progress scene unless it is already open.
 */
using UnityEngine;

public class LootFoundAnimation : MonoBehaviour {

	private void OnTouchUp()
	{
		transform.parent.GetComponent<Animator> ().SetBool ("Move", false);
		if (Application.loadedLevelName != "Progress") {
			Application.LoadLevel("Progress");
		}
	}
}
