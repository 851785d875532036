/*
 * Holds the task being edited in static state shared by the edit scene's controls. Callers call
 * SetTask before loading the scene. Start then sends Init with the task to every child object.
 * Save sends Save to every child, stores the task by insert or update, and then sets or cancels
 * its Android alarm.
 */
using UnityEngine;
using System;
using EpicWin;

public class EditTaskControl : MonoBehaviour {

	public static Task CurrentTask;
	/// <summary>
	/// Set in Start. Save walks this object's children, so it needs the edit scene to have started.
	/// </summary>
	private static GameObject _instance;
	private static bool _isCreatingNewTask;
	
	private void Start () {
		_instance = this.gameObject;	

		foreach(Transform child in gameObject.GetComponentsInChildren<Transform>())
		{
			// DontRequireReceiver lets children without an Init method be skipped without an
			// error.
			child.SendMessage("Init", CurrentTask, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public static void Save()
	{
		foreach(Transform child in _instance.GetComponentsInChildren<Transform>())
		{
			child.SendMessage("Save", CurrentTask, SendMessageOptions.DontRequireReceiver);
		}
		// The flag given to SetTask chooses between inserting a new row and updating an existing
		// one.
		if (_isCreatingNewTask) {
			Debug.Log("Inserting " + CurrentTask);
			TaskRepository.Insert(CurrentTask);
		} else {
			Debug.Log("Saving " + CurrentTask);
			TaskRepository.Save(CurrentTask);			
		}
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		if (CurrentTask.HasAlarm) {
			Debug.Log("Setting alarm");
			DateTime taskLocalDateTime = CurrentTask.GetDateTimeLocal();
			Debug.Log("taskLocalDateTime: " + taskLocalDateTime);
			// The month is sent 0-based, so a local month of 3 is passed as 2.
			activity.Call ("setAlarm", taskLocalDateTime.Year, taskLocalDateTime.Month-1, taskLocalDateTime.Day, taskLocalDateTime.Hour, taskLocalDateTime.Minute, CurrentTask.Description,CurrentTask.Quest_Id);	
		} else {
			Debug.Log("Cancelling alarm");
			activity.Call ("cancelAlarm", CurrentTask.Quest_Id, CurrentTask.Description);	
		}
	}

	public static void SetTask(Task task, bool isCreatingNewTask)
	{
		CurrentTask = task;
		_isCreatingNewTask = isCreatingNewTask;
	}
}
