/*
 * Lets the user pick the edited task's due date in an Android calendar dialog, with
 * DateTime.MaxValue meaning no due date. OnTouchUp builds the dialog on Android's UI thread. Its
 * OK and "No Due Date" buttons call SetDateButtonCallback, which only stores the date and raises
 * the updated flag. Update then applies the date to the alarm control, the label and CurrentTask
 * on Unity's main thread.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DueDateSelector : MonoBehaviour {

	/// <summary>
	/// The same two ids are given to setButton and compared in onClick to tell the buttons apart.
	/// </summary>
	private const int PositiveButton = -1;
	private const int NegativeButton = -2;

	private DateTime dueDate;
	/// <summary>
	/// Set from the Java callback and consumed in Update, so the task, the alarm controls and the
	/// UI change on Unity's main thread.
	/// </summary>
	private bool updated;
	public static bool dateBtnOk;

	private void Update ()
	{
		if (updated) {
			GameObject alarm = GameObject.Find ("alarm");
			// With no due date the alarm is switched off and all its colliders are disabled, so it
			// can't be touched until a date is picked.
			if (dueDate == DateTime.MaxValue) {
				alarm.GetComponent<AlarmSelector>().Toggle(false);
			}
			foreach (BoxCollider child in alarm.GetComponentsInChildren<BoxCollider>()){
				child.enabled = dueDate != DateTime.MaxValue;
			}
			Debug.Log("Due Date: " + dueDate);
			Debug.Log(dueDate.GetShortDateForLocale());
			// Shows the date unless it falls within the last year before DateTime.MaxValue.
			GetComponent<Text>().text = dueDate <= DateTime.MaxValue.AddYears(-1) ? dueDate.GetShortDateForLocale() : "No Due Date";
			updated = false;
			// Sets the task's local date, then recomputes its UTC date and time from it.
			EditTaskControl.CurrentTask.SetLocalDate(dueDate);
			EditTaskControl.CurrentTask.SetUTCDateAndTime();
		}
	}

	private void Init(EpicWin.Task task)
	{
		Text dueDateDescriptionText = GetComponent<Text>();
		// task.DueDate is read as milliseconds since the Unix epoch. A result past one year before
		// DateTime.MaxValue means no due date.
		DateTime start = new DateTime(1970, 1, 1);
		DateTime dueDateTime = start.AddMilliseconds(task.DueDate);
		if (dueDateTime <= DateTime.MaxValue.AddYears(-1)) {
			// The shown date comes from the task's local date-time, with the time part dropped.
			dueDate = task.GetDateTimeLocal().Date;
			Debug.Log("Init dueDate: " + dueDate);
			Debug.Log(dueDate.GetShortDateForLocale());
			Debug.Log(task.ToString());
			dueDateDescriptionText.text = dueDate.GetShortDateForLocale();
		} else {
			dueDate = DateTime.MaxValue;
			dueDateDescriptionText.text = "No Due Date";
		}
	}

	private class SetDateButtonCallback : AndroidJavaProxy
	{
		private readonly DueDateSelector _selector;
		/// <summary>
		/// The time of day copied into the picked date. OnTouchUp passes DateTime.Today, so this is
		/// midnight.
		/// </summary>
		private DateTime dt;

		public SetDateButtonCallback(DueDateSelector selector, DateTime dt) : base("android.content.DialogInterface$OnClickListener")
		{
			_selector = selector;
			this.dt = dt;
		}

		void onClick(AndroidJavaObject dialog, int which) {
			Debug.Log ("here " + which);
			// This runs on Android's UI thread, so Update makes the Unity changes.
			if (which == PositiveButton) {
				// The dialog's months are taken as 0-based, matching the -1 at creation, so month
				// 0 becomes month 1.
				_selector.dueDate = new DateTime(dialog.Call<int>("getYear"), dialog.Call<int>("getMonthOfYear") + 1, dialog.Call<int>("getDayOfMonth"), dt.Hour, dt.Minute, dt.Second, 0, dt.Kind);
				_selector.updated = true;
			} else if(which == NegativeButton) {
				_selector.dueDate = DateTime.MaxValue;
				_selector.updated = true;
			}
		}
	}

	private void OnTouchUp()
	{	
			// The dialog always opens on today's date, not on the task's current due date.
			AndroidJavaObject activity =  new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
			DateTime selectedDateTime = DateTime.Today;
			SetDateButtonCallback setDateButtonCallback = new SetDateButtonCallback(this, selectedDateTime);
			// The dialog is built inside runOnUiThread because Android views must be created on
			// that thread.
			activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
			                                                       {
				AndroidJavaObject inputFragment = new AndroidJavaObject("com.jalvarix.dialog.CalendarDatePicker", activity, null,
				                                                        selectedDateTime.Year, selectedDateTime.Month - 1, selectedDateTime.Day);
				inputFragment.Call("setButton", PositiveButton, "OK", setDateButtonCallback);
				inputFragment.Call("setButton", NegativeButton, "No Due Date", setDateButtonCallback);
				inputFragment.Call("show");
			}));
	}
}
