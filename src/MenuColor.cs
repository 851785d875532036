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
                // Color takes 0..1 components, so these values clamp to white.
                GetComponent<Image>().color = new Color(255, 255, 255);
                transform.GetComponentInChildren<Text>().color = new Color(230, 230, 230);
            }
        }
    }
}
