/*
 * Shows one epicness picture under this object and forwards swipes to the parent row's
 * CompletedTaskControl. UpdateEpicness is reached by SendMessage from CompletedTaskControl; it
 * hides every child renderer first, so only one picture stays visible.
 */
using UnityEngine;

public class CompletedEpicnessControl : MonoBehaviour
{
    private void UpdateEpicness(int epicness)
    {
        foreach (Transform child in transform)
        {
            child.renderer.enabled = false;
        }

        var epicnessTransform = transform.Find("epicness_" + epicness);

        if (epicnessTransform != null)
        {
            epicnessTransform.renderer.enabled = true;
        }
        else
        {
            // Any value without a matching child falls back to the top picture; for example
            // epicness 37 with no "epicness_37" child shows epicness_100.
            transform.Find("epicness_100").renderer.enabled = true;
        }
    }

    private void OnSwipeLeft()
    {
        transform.parent.GetComponent<CompletedTaskControl>().OnSwipeLeft();
    }

    private void OnSwipeRight()
    {
        transform.parent.GetComponent<CompletedTaskControl>().OnSwipeRight();
    }
}
