/*
 * Saves the task being edited, then opens the editor on a new task due today, marked to be
 * inserted.
 */
using UnityEngine;
using System;

public class AddButton : MonoBehaviour {

	private void OnTouchUp (Touch touch) {
		EditTaskControl.Save();
		EditTaskControl.SetTask(NewTaskControl.createNewTask(DateTime.Today), true);
		Application.LoadLevel ("EditTask");
	}
}
