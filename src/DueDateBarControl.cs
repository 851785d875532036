/*
 * Shows a due date as text on a bar. DateTime.MinValue reads "Overdue!", and any date from one
 * year before DateTime.MaxValue on reads as due some day. Today's date also shows a separate
 * "today" label.
 */
using UnityEngine;
using System;


public class DueDateBarControl : PositionControl {



	private DateTime dueDate;

	public void SetDueDate(DateTime date){
		dueDate = date;
		UpdateDescription ();
	}

	public DateTime GetDueDate()
	{
		return dueDate;
	}
	
	private void UpdateDescription()
	{
		string descriptionString = dueDate.GetShortDateForLocale ();
		
		// The today label is hidden first, so it appears only when the date equals today.
		transform.Find ("description/todayDescription").renderer.enabled = false;
		transform.Find ("description/todayDescription").renderer.sortingOrder = 4;
		
		if (dueDate == DateTime.MinValue) {
			descriptionString = "Overdue!";
		} else if (dueDate >= DateTime.MaxValue.AddYears(-1)) {
			descriptionString = "Due Some Day...";
		}else if (DateTime.Compare (dueDate, System.DateTime.Today) == 0) {
			transform.Find ("description/todayDescription").renderer.enabled = true;
		}


		transform.Find("description/dueDateDescription").GetComponent<DescriptionControl>().UpdateDescription(descriptionString);
	}

}
