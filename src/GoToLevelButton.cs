/*
 * On touch release, loads the configured level unless it is already loaded or iOSBehaviour is set.
 */
using UnityEngine;

public class GoToLevelButton : MonoBehaviour
{
    public string level;
    public bool iOSBehaviour;

    private void OnTouchUp()
    {
        if (Application.loadedLevelName != level && !iOSBehaviour)
        {
            Application.LoadLevel(level);
        }
    }
}
