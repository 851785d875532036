using UnityEngine;
using UnityEngine.UI;

public class MenuColor : MonoBehaviour
{
    public string sceneToTurnOn;

    private void Start()
    {
        // sceneToTurnOn may list several scene names separated by commas, for example
        // "Tasks,Loot"; the item is highlighted in any of them.
        var loadedScenes = sceneToTurnOn.Split(',');
        foreach (var scene in loadedScenes)
        {
            if (Application.loadedLevelName == scene)
            {
                // Color takes 0..1 components, so the image's values clamp to white; the text is
                // light grey.
                GetComponent<Image>().color = new Color(255, 255, 255);
                transform.GetComponentInChildren<Text>().color = new Color(230 / 255f, 230 / 255f, 230 / 255f);
            }
        }
    }
}
