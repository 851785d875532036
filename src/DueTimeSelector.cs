/*
 * Opens Android's 24-hour time picker at the current due time and passes the chosen time to the
 * AlarmSelector on the parent object. The picker callback runs outside Unity's main thread, so it
 * only stores the time and sets a flag. Update forwards the time on the next frame. AlarmSelector
 * sets DueTime directly, so the picker opens at the time shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class DueTimeSelector : MonoBehaviour
{
	private TimeSpan _dueTime;
	private bool _updated;

	public class TimeCallback : AndroidJavaProxy
	{
		private readonly DueTimeSelector _selector;

		public TimeCallback(DueTimeSelector selector) : base("android.app.TimePickerDialog$OnTimeSetListener")
		{
			_selector = selector;
		}

		void onTimeSet(AndroidJavaObject view, int hourOfDay, int minute)
		{
			// Seconds are always zero.
			_selector._dueTime = new TimeSpan(hourOfDay, minute,0);
			_selector._updated = true;
		}
	}

	private void Update()
	{
		if (_updated)
		{
			// UpdateDueTime also switches the alarm on and saves it to the task.
			transform.parent.GetComponent<AlarmSelector>().UpdateDueTime(_dueTime);
			_updated = false;
		}
	}

	private void OnTouchUp() {
		AndroidJavaObject activity =  new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		activity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			AndroidJavaObject inputFragment = new AndroidJavaObject("android.app.TimePickerDialog", activity, new TimeCallback(this),
			                                                        _dueTime.Hours, _dueTime.Minutes, true);
			inputFragment.Call("show"); 
		}));
	}

	public TimeSpan DueTime {
		get { return _dueTime; } 
		set { _dueTime = value; }
	}

}
