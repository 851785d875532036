/*
 * On start, writes VersionManager's Android version into this object's Text component, if it has
 * one.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionUpdater : MonoBehaviour {
    void Start() {
        string version = VersionManager.GetAndroidVersion();
        Text versionInText = gameObject.GetComponent<Text>();
        if (versionInText != null)
        {
            versionInText.text = "Version " + version + " Android";
        }
    }
}
