/*
 * Shows a text summary of the edited task's repeat rule. On touch, it passes the task to
 * RecurrenceControl and opens the repeat menu.
 */
using UnityEngine;
using EpicWin;
using System;

public class RepeatSelector : MonoBehaviour {
	void Start() {
		transform.Find ("input_field/recurrenceText").GetComponent<TextMesh> ().text = TaskRecurrenceToString (); 
	}

	private string TaskRecurrenceToString() {
		Task t = EditTaskControl.CurrentTask;
		if (t.RecurranceRule == (int)Recurrance.GIVEN_PERIOD) {
			// A frequency of 3 gives "Every 3 " plus the lower-cased Period name and an "s". A
			// frequency of 1 or less drops the "s".
			return "Every " + t.RepeatFreq + " " + ((Period)t.RepeatFreqAux).ToString ().ToLower () + (t.RepeatFreq <= 1 ? string.Empty : "s");
		} else if (t.RecurranceRule == (int)Recurrance.DAYS_OF_WEEK) {
			string week = string.Empty;
			Weekdays repeatFreqAux = new Weekdays (t.RepeatFreqAux);
			foreach (var day in Enum.GetValues(typeof(Days))) {
				if (repeatFreqAux.Contains ((Days)day)) {
					// Each chosen day adds its first two letters, in the Days enum's order, except
					// Monday and Wednesday, which add "M" and "W".
					week += (Days)day == Days.Monday ? "M" : (Days)day == Days.Wednesday ? "W" : ((Days)day).ToString().Substring(0,2);
				}
			}
			// A frequency of 1 or less gives "every week". A frequency of 3 gives "every 3 weeks".
			return week + string.Format(" every {0}week{1}", t.RepeatFreq <= 1 ? string.Empty : t.RepeatFreq + " ", t.RepeatFreq <= 1 ? string.Empty : "s");
		} else if (t.RecurranceRule == (int)Recurrance.DAYS_OF_MONTH) {
			return string.Format("Some days every {0}month{1}", t.RepeatFreq <= 1 ? string.Empty : t.RepeatFreq + " ", t.RepeatFreq <= 1 ? string.Empty : "s");
		} else if (t.RecurranceRule == (int)Recurrance.DAYS_EACH_MONTH) {
			// In this rule, RepeatFreq holds the weekday and RepeatFreqAux the week of the month.
			DayOfWeek weekday = (DayOfWeek)t.RepeatFreq;
			WeekOfMonth weekOfMonth = (WeekOfMonth)t.RepeatFreqAux;
			return string.Format("{0} {1} every month", weekOfMonth, weekday);
		} else {
			return "Never";
		}
	}
	private void OnTouchUp (Touch touch) {
		RecurrenceControl.Init (EditTaskControl.CurrentTask);
		Application.LoadLevel("TaskRepeatMenu");
	}
}
