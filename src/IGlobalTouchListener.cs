using UnityEngine;

/// <summary>
/// Hears every touch that begins in the scene, registered with TouchControl.AddGlobalTouchListener.
/// </summary>
public interface IGlobalTouchListener
{
    /// <summary>
    /// objectTouched is the object under the finger, or null when there is none.
    /// </summary>
    void OnGlobalTouchBegins(GameObject objectTouched);
}
