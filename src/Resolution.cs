/*
 * Sets this RectTransform's width to its height times the screen aspect ratio, in Start and
 * whenever Update sees Screen.width change. A change in height alone does not trigger it.
 */
using UnityEngine;

public class Resolution : MonoBehaviour
{
    private int width;

    private void Update()
    {
        if (width != Screen.width)
        {
            width = Screen.width;
            UpdateWidth();
        }
    }

    private void Start()
    {
        width = Screen.width;
        UpdateWidth();
    }

    private void UpdateWidth()
    {
        var rectTransform = gameObject.GetComponent<RectTransform>();
        // Example: height 1080 on a 1920×1080 screen gives width 1920; the int cast truncates any
        // fraction.
        rectTransform.sizeDelta = new Vector2((int)(rectTransform.sizeDelta.y * (1.0 * Screen.width / Screen.height)), rectTransform.sizeDelta.y);
    }
}
