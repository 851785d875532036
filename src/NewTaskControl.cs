using System;
using UnityEngine;
using EpicWin;

public class NewTaskControl : MonoBehaviour {

	/// <summary>
	/// A blank, unsaved task due on that day.
	/// </summary>
	public static Task createNewTask(DateTime dueDate) {
		return AppStartControl.newTask(dueDate, string.Empty, 100);
	}

	/// <summary>
	/// An unsaved, incomplete copy of the task due on that date, keeping its time of day, alarm,
	/// feat, epicness and repeat rule; it has made no follow-up yet.
	/// </summary>
	public static Task createNewTask(Task task, DateTime dueDate) {
		Task t = AppStartControl.newTask(dueDate, task.Description, (int)task.Epicness);
		DateTime time = task.GetDateTimeLocal();
		t.SetLocalTime(time.Hour, time.Minute);
		t.QuestType = task.QuestType;
		t.HasAlarm = task.HasAlarm;
		t.RecurranceRule = task.RecurranceRule;
		t.RepeatFreq = task.RepeatFreq;
		t.RepeatFreqAux = task.RepeatFreqAux;
		t.SetUTCDateAndTime();
		return t;
	}
}
