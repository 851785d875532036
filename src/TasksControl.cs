using System;
using System.Collections;
using EpicWin;
using UnityEngine;

/// <summary>
/// Lists the tasks to do, putting a date bar before the first task of each local calendar day. Tasks
/// due before today stand under one overdue bar, dated DateTime.MinValue.
/// </summary>
public class TasksControl : MonoBehaviour
{
    public float TaskHeight;
    public float DueDateHeight;
    public float TopBarOffSet;

    private int _taskCount;
    private int _dueDateCount;

    private void Awake()
    {
        StartCoroutine(RefreshFromDB(true));
    }

    public IEnumerator RefreshFromDB(bool shouldYield = false)
    {
        var rectTransform = GetComponent<RectTransform>();
        foreach (Transform child in transform)
        {
            // The scrollable area child is kept; every other child is destroyed.
            if (child.name != "scrollableArea")
            {
                Destroy(child.gameObject);
            }
        }
        _taskCount = 0;
        _dueDateCount = 0;

        int count = 0;
        DateTime? lastDueDate = null;
        RectTransform last = null;

        foreach (var task in TaskRepository.GetTasksAsList())
        {
            var dueDate = task.GetDateTimeLocal().Date;
            if (dueDate < DateTime.Today)
            {
                dueDate = DateTime.MinValue;
            }

            // Tasks arrive ordered by day, so a new day starts a new bar.
            if (dueDate != lastDueDate)
            {
                var bar = Place<DueDateBarControl>("dueDateBarPrefab", count++);
                bar.SetDueDate(dueDate);
                last = bar.GetComponent<RectTransform>();
                lastDueDate = dueDate;
                _dueDateCount++;
            }

            var taskControl = Place<TaskControl>("taskPrefab", count++);
            taskControl.SetTask(task);
            last = taskControl.GetComponent<RectTransform>();
            _taskCount++;

            // At start up one task is built per frame, spreading the work out.
            if (shouldYield)
            {
                yield return null;
            }
        }

        // Content height is the last item's depth plus 80; an empty list gives 80.
        var bottom = last != null ? -last.anchoredPosition.y : 0;
        rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, bottom + 80);
        rectTransform.anchoredPosition = new Vector2(0, 0);
    }

    /// <summary>
    /// Makes a bar or row from its prefab below all bars and tasks already listed.
    /// </summary>
    private T Place<T>(string prefab, int count) where T : PositionControl
    {
        var control = ((GameObject)Instantiate(Resources.Load(prefab))).GetComponent<T>();
        control.SetParent(gameObject);
        control.SetPositionIndex(count);
        control.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, _dueDateCount * -DueDateHeight + _taskCount * -TaskHeight - TopBarOffSet);
        control.UpdateOriginalPosition();
        return control;
    }
}
