using UnityEngine;

/// <summary>
/// The base of the to-do list's rows and date bars: the completed list's base, with TasksControl as
/// the parent list.
/// </summary>
public class PositionControl : CompletedPositionControl
{
    protected new TasksControl parent;

    public new void SetParent(GameObject gameObject)
    {
        base.SetParent(gameObject);
        parent = gameObject.GetComponent<TasksControl>();
    }
}
