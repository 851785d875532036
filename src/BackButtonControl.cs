using UnityEngine;

public class BackButtonControl : MonoBehaviour
{
    public string levelToGoTo;

    private void Update()
    {
        // Only Android is checked; the Escape key reports the hardware back key there. Only the
        // frame it is pressed in counts, so a held key leaves one level.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel(levelToGoTo);
        }
    }
}
