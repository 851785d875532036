/*
 * Opens the editor on a new task built from the current one and due today, marked to be inserted.
 */
using UnityEngine;
using EpicWin;
using System;

public class DoAgainButton : MonoBehaviour {

	private void OnTouchUp(Touch touch) {
		EditTaskControl.SetTask (NewTaskControl.createNewTask(EditTaskControl.CurrentTask, DateTime.Today), true);
		Application.LoadLevel ("EditTask");
	}
}
