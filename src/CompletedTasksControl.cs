/*
 * Builds the completed-task list. RefreshFromDB destroys the old rows, then walks the repository's
 * completed tasks and places a due-date bar before the first task of each local calendar day. Rows
 * are stacked downward by fixed heights, and the content RectTransform is then sized past the last
 * row and scrolled back to the top. Awake runs the rebuild yielding one frame per task, while a
 * row deletion reruns it without yielding.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EpicWin;
using UnityEngine;

public class CompletedTasksControl : MonoBehaviour
{
    public float TaskHeight;
    public float DueDateHeight;
    public float TopBarOffSet;

    /// <summary>
    /// _dueDates counts placed bars and _taskGameObjects counts placed tasks; GetAnchoredPosition
    /// derives each new row's offset from these two counts.
    /// </summary>
    private readonly List<GameObject> _taskGameObjects = new List<GameObject>();
    readonly HashSet<DateTime> _dueDates = new HashSet<DateTime>();
    readonly List<GameObject> _allGameObjects = new List<GameObject>();

    private void Awake()
    {
        StartCoroutine(RefreshFromDB(true));
    }

    private void Update()
    {

    }

    private void DestroyAllTasks()
    {
        foreach (Transform child in transform)
        {
            // The scrollableArea child is kept; every other child is treated as a generated row.
            if (child.name != "scrollableArea")
            {
                GameObject.Destroy(child.gameObject);
            }
        }

        // The collections must be emptied along with the rows, because positions come from their
        // counts and a rebuild must start again at the top.
        _allGameObjects.Clear();
        _dueDates.Clear();
        _taskGameObjects.Clear();
    }
    
    public IEnumerator RefreshFromDB(bool shouldYield = false)
    {
        var rectTransform = GetComponent<RectTransform>();
        DestroyAllTasks();

        int count = 0;

        foreach(var task in TaskRepository.GetCompletedTasks())
        {
            // .Date drops the time of day, so all tasks on one local day share a bar. A date seen
            // earlier gets no second bar, so the grouping follows the repository's order.
            var dueDate = task.GetDateTimeLocal().Date;

            if (!_dueDates.Contains(dueDate))
            {
                // The bar is created before its date is added to the set, so its position uses the
                // counts of the rows above it. count numbers bars and tasks together.
                _allGameObjects.Add(InstantiateDueDateGameObject(dueDate, count++));
                _dueDates.Add(dueDate);
            }

            // The task is positioned before it joins _taskGameObjects, so it does not count
            // itself.
            var taskGameObject = InstantiateTaskGameObject(task, count++);

            _allGameObjects.Add(taskGameObject);
            _taskGameObjects.Add(taskGameObject);

            if (shouldYield)
            {
                yield return null;
            }
        }

        // The last row's y is negative, so it is negated. For example, a last row at -340 gives a
        // height of 420; an empty list gives 80.
        var bottom = _allGameObjects.Count > 0 ? -_allGameObjects.Last().GetComponent<RectTransform>().anchoredPosition.y : 0;
        rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, bottom + 80);
        rectTransform.anchoredPosition = new Vector2(0, 0);
    }

    private GameObject InstantiateDueDateGameObject(DateTime dueDate, int count)
    {
        var obj = (GameObject)Instantiate(Resources.Load("completedDueDateBarPrefab"));
        var completedDueDateBarControl = obj.GetComponent<CompletedDueDateBarControl>();
        completedDueDateBarControl.SetParent(gameObject);
        completedDueDateBarControl.SetDueDate(dueDate);
        completedDueDateBarControl.SetPositionIndex(count);

        completedDueDateBarControl.GetComponent<RectTransform>().anchoredPosition = GetAnchoredPosition();
        completedDueDateBarControl.UpdateOriginalPosition();

        return obj;
    }

    private GameObject InstantiateTaskGameObject(Task task, int count)
    {
        var taskPrefabObject = (GameObject)Instantiate(Resources.Load("completedTaskPrefab"));

        var completedTaskControl = taskPrefabObject.GetComponent<CompletedTaskControl>();
        completedTaskControl.SetParent(gameObject);
        completedTaskControl.SetTask(task);
        completedTaskControl.SetPositionIndex(count);

        completedTaskControl.GetComponent<RectTransform>().anchoredPosition = GetAnchoredPosition();
        completedTaskControl.UpdateOriginalPosition();

        return taskPrefabObject;
    }

    private Vector3 GetAnchoredPosition()
    {
        var taskGameObjectsCount = _taskGameObjects.Count;
        var dueDateGameObjectsCount = _dueDates.Count;
        
        // Example: with TaskHeight 100, DueDateHeight 40, TopBarOffSet 20, one bar and two tasks
        // already placed, y = -40 - 200 - 20 = -260.
        var position = new Vector2(0, dueDateGameObjectsCount * -DueDateHeight + taskGameObjectsCount * -TaskHeight - TopBarOffSet);
        return position;
    }
}
