/*
 * Lets the user set the edited task's epicness by touching at a distance from the picker's centre.
 * The distance sets the ring's scale and snaps to a step of 50. That step picks the image shown
 * and is written to CurrentTask. Init runs the same mapping in reverse from the task's stored
 * value.
 */
using UnityEngine;
using EpicWin;

public class EpicnessPicker : MonoBehaviour {
	
	private void Init(Task task) {
		int epicness = (int) task.Epicness;
		SetEpicness (epicness);
		Resize(transform.Find("epicnessPicker"), EpicnessToScaled(epicness));

	}

	private void OnTouch(Touch touch) {
		Vector3 centerOfScreen = Camera.main.transform.InverseTransformPoint(0f, 0f, 0f);
		Vector3 touchPosition = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, centerOfScreen.z));
		float distance = Vector3.Distance(transform.position, touchPosition);
		// The distance is divided by 2.5 and capped at 0.5, so scaled runs from 0 to 0.5 and the
		// ring's scale from 0.5 to 1.0.
		float scaled = Mathf.Min(0.5f, distance / 2.5f);
		Resize(transform.Find("epicnessPicker"), scaled);
		int epicness = ScaledToEpicness(scaled);
		SetEpicness(epicness);
		EditTaskControl.CurrentTask.Epicness = epicness;
        
	}

	private static void Resize(Transform picker, float scaled)
	{
		picker.localScale = new Vector3(0.5f + scaled, 0.5f + scaled, 1.0f);
	}

	private void SetEpicness(int epicness)
	{
		Transform epicnessContainer = transform.Find ("epicness");
		foreach(Transform child in epicnessContainer) {
			child.renderer.enabled = false;				
		}
		Transform epicnessChild = epicnessContainer.Find("epicness_" + epicness);
		// Needs a child named for every value passed in.
		epicnessChild.renderer.enabled = true;
	}

	private static int ScaledToEpicness(float scaled)
	{
		// Truncates scaled times 10 to a whole step: 0.27 gives 2, so 150. The cap of 0.5 gives
		// 300, and 0 gives 50.
		return 50 + ((int)(scaled * 10)) * 50;
	}
	
	private static float EpicnessToScaled(int epicness)
	{
		// Reverses the mapping, e.g. 150 gives 0.2 and 300 gives 0.5.
		return (epicness - 50f) / 500f;
	}
}
