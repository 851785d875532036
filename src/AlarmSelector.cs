/*
 * Keeps the edited task's alarm on/off state and due time, and shows them in the alarm icons, the
 * time selector and its label. Init, Toggle and UpdateDueTime all end in switchButton. That method
 * finishes by calling Save, which writes both values back to EditTaskControl.CurrentTask, so the
 * task always matches what is shown.
 */
using System;
using EpicWin;
using UnityEngine;
using UnityEngine.UI;


public class AlarmSelector : MonoBehaviour
{
	private TimeSpan _dueTime;
	private bool _hasAlarm;

	private void Init(Task task)
	{
		_hasAlarm = task.HasAlarm;
		_dueTime = TimeSpan.FromMinutes(task.GetTimeAsMinutesLocal());
		switchButton();
	}

	private void switchButton()
	{
		transform.FindChild("alarm_no").renderer.enabled = !_hasAlarm;
		transform.FindChild("alarm_yes").renderer.enabled = _hasAlarm;
		transform.Find("Canvas").GetComponent<DueTimeSelector> ().DueTime = _dueTime;
		// Minutes under 10 get a leading zero and hours are left unpadded, so 9 hours 5 minutes
		// shows as "9:05".
		transform.Find ("Canvas/Text").GetComponent<Text> ().text = _hasAlarm ? _dueTime.Hours + ":" + (_dueTime.Minutes >= 10 ? string.Empty : "0") + _dueTime.Minutes : "No Alarm";
		Debug.Log("EditTaskControl 1: " + EditTaskControl.CurrentTask);
		Save ();
		Debug.Log ("EditTaskControl 2: " + EditTaskControl.CurrentTask);
	}

	private void Save()
	{
		EditTaskControl.CurrentTask.HasAlarm = _hasAlarm;
		int totalMinutes = (int)_dueTime.TotalMinutes;
		Debug.Log ("totalMinutes: " + totalMinutes);
		// Splits the total back into hours and minutes, e.g. 545 minutes gives 9 and 5. The UTC
		// date and time are then recomputed from the new local time.
		EditTaskControl.CurrentTask.SetLocalTime(totalMinutes / 60, totalMinutes % 60);
		EditTaskControl.CurrentTask.SetUTCDateAndTime ();
	}

	private void OnTouchUp()
	{
		Toggle(!_hasAlarm);
	}

	public void Toggle(bool hasAlarm)
	{
		_hasAlarm = hasAlarm;
		switchButton();
	}

	public void UpdateDueTime(TimeSpan dueTime)
	{
		// Picking a time also turns the alarm on.
		_hasAlarm = true;
		_dueTime = dueTime;
		switchButton();
		Debug.Log ("Updated to: " + dueTime.ToString());
	}

	public TimeSpan DueTime
	{
		get {return _dueTime;}
	}
}
