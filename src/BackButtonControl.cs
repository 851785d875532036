using UnityEngine;

public class BackButtonControl : MonoBehaviour
{
    public string levelToGoTo;

    private void Update()
    {
        // Only Android is checked; the Escape key reports the hardware back key there.
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel(levelToGoTo);
        }
    }
}
