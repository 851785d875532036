/*
 * On touch, asks the parent object to delete its task, then shows an ad.
 */
using UnityEngine;

public class DeleteControl : MonoBehaviour {

	private void OnTouchUp()
	{
		transform.parent.SendMessage("DeleteTask");
        AdManager.showAd();
	}
}
