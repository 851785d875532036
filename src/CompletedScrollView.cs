/*
 * Tells every CompletedTaskControl under taskHolders whether the list is being dragged, so each
 * row's animator gets isScrolling. Large drag steps set it, and the end of the drag clears it for
 * all rows.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CompletedScrollView : MonoBehaviour, IDragHandler, IEndDragHandler
{
    public double DragThreshold = 2.5;

    public void OnDrag(PointerEventData eventData) {
        // The threshold is compared with the squared delta: a step of (1, 1) gives 2, which is at
        // most 2.5 and is ignored.
        if (eventData.delta.sqrMagnitude <= DragThreshold)
        {
            return;
        }

        var taskControls = transform.Find("taskHolders").GetComponentsInChildren<CompletedTaskControl>();
        foreach (var taskControl in taskControls)
        {
            taskControl.SetScrolling(true);
        }
    }

    public void OnEndDrag(PointerEventData eventData) {
        var taskControls = transform.Find("taskHolders").GetComponentsInChildren<CompletedTaskControl>();
        foreach (var taskControl in taskControls)
        {
            taskControl.SetScrolling(false);
        }
    }
}
