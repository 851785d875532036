/*
 * Shows a date header bar in the completed-task list: SetDueDate stores the date and writes "Due:
 * " plus the locale short date into the child description, or "Due Some Day..." for any date
 * within one year of DateTime.MaxValue.
 */
using System;
using UnityEngine;

public class CompletedDueDateBarControl : PositionControl
{
    private DateTime dueDate;

    public void SetDueDate(DateTime date)
    {
        dueDate = date;
        UpdateDescription();
    }

    public DateTime GetDueDate()
    {
        return dueDate;
    }

    private void UpdateDescription()
    {
        var description = "Due: " + Tools.GetShortDateForLocale(dueDate);

        if (dueDate >= DateTime.MaxValue.AddYears(-1))
        {
            description = "Due Some Day...";
        }

        transform.Find("description/dueDateDescription").GetComponent<DescriptionControl>().UpdateDescription(description);
    }
}
