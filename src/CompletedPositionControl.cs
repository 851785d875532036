/*
 * Base for rows in the completed list: it keeps a row's index and its resting local position, and
 * OnTouchEnds snaps the row back there. UpdateOriginalPosition must run after the row's anchored
 * position is set, or the row would snap back to a stale or zero position.
 */
using UnityEngine;

public class CompletedPositionControl : MonoBehaviour
{
    protected bool positionsChanged = false;
    protected Vector3 originalPosition;
    protected int positionIndex;
    protected CompletedTasksControl parent;

    protected void OnTouchEnds(Touch touch)
    {
        transform.localPosition = originalPosition;
        if (positionsChanged)
        {
            positionsChanged = false;
        }
    }

    public void SetParent(GameObject gameObject)
    {
        transform.SetParent(gameObject.transform);
        // The cached list control is what a row uses to rebuild the list after a delete; it is
        // null when the new parent has no CompletedTasksControl.
        parent = gameObject.GetComponent<CompletedTasksControl>();
    }

    private void SetOriginalPosition(Vector3 position)
    {
        originalPosition = position;
    }

    public void SetPositionIndex(int index)
    {
        positionIndex = index;
    }

    public int GetPositionIndex()
    {
        return positionIndex;
    }

    public void UpdateOriginalPosition()
    {
        originalPosition = transform.localPosition;
    }
}
