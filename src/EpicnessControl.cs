/*
 * Passes touch and swipe events on to its parent object under the parent's message names. It also
 * shows the one epicness image child that matches a value.
 */
using UnityEngine;

public class EpicnessControl : MonoBehaviour {
	
	private void OnTouchBegins(Touch touch)
	{
		transform.parent.SendMessage("StartCompletingTask", touch);
	}

	private void OnTouchEnds(Touch touch){		
		transform.parent.SendMessage("EndCompletingTask", touch);
	}
	
	private void OnTouch(Touch touch)
	{
		transform.parent.SendMessage("CompletingTask", touch);
	}

	private void OnSwipeLeft(Touch touch)
	{
		transform.parent.SendMessage("OnSwipeLeft",touch);
	}

	private void OnSwipeRight(Touch touch)
	{
		transform.parent.SendMessage("OnSwipeRight",touch);
	}

	/// <summary>
	/// Hides every child, then shows the one named "epicness_" plus the value. Any value with no
	/// matching child shows epicness_100 instead.
	/// </summary>
	public void UpdateEpicness(int epicness)
	{
		foreach(Transform child in transform){
			child.renderer.enabled = false;
		}
		Transform possibleEpicness = transform.Find("epicness_" + epicness);
		if (possibleEpicness != null) {
			possibleEpicness.renderer.enabled = true;
		} else {
			transform.Find("epicness_100").renderer.enabled = true;
		}
	}
}
