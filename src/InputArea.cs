/*
 * Fills an input field with the task's description and writes the text back to CurrentTask
 * whenever editing ends.
 */
using UnityEngine;
using UnityEngine.UI;
using EpicWin;

public class InputArea : MonoBehaviour {

	private void Init(Task task)
	{
		GetComponent<InputField>().text = task.Description;
		GetComponent<InputField>().onEndEdit.AddListener(OnSubmit);
	}

	private void OnSubmit(string line)
	{
		EditTaskControl.CurrentTask.Description = line;
	}
}
