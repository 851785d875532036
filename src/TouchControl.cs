/*
 * Turns each frame's touches into messages for the objects they hit and into calls on registered
 * global listeners. A touch that begins on a collider binds its finger to that object, and later
 * phases of the same finger send OnTouch, swipe and end messages to it, plus OnTouchUp when the
 * finger is released over it. The first finger down while no swipe is tracked becomes the swipe
 * finger, and it reports at most one swipe.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * A global handler for all touches in a scene.
 * There can only be one touchcontrol in a scene.
 * Touch listeners need to implement the method definitions in the interface
 * IGlobalTouchListener. The listener can be registered with the method AddGlobalTouchListener.
 */
public class TouchControl : MonoBehaviour
{
    /// <summary>
    /// Static, so listeners outlive scene loads; destroyed ones are dropped at the next touch.
    /// </summary>
    private static readonly List<IGlobalTouchListener> globalTouchListeners
        = new List<IGlobalTouchListener>();
    /// <summary>
    /// Copied into Input.multiTouchEnabled in Start, so changing it after Start has no effect.
    /// </summary>
    public bool multiTouchEnabled = false;

    //
    //Swipe control
    //
    private Vector2 StartPos;
    /// <summary>
    /// Finger id of the touch tracked for a swipe, where -1 means none, which lets the next Began
    /// touch take over.
    /// </summary>
    private int SwipeID = -1;
    /// <summary>
    /// Screen distance in pixels that a finger must move from StartPos before a swipe is reported.
    /// </summary>
    private float minMovement = 50;

    //
    //general control
    //
    private Dictionary<int, GameObject> fingerObjectMap = new Dictionary<int, GameObject>();

    void Start()
    {
        Input.multiTouchEnabled = multiTouchEnabled;	
    }

    void Update()
    {
        GameObject objectTouched = null;
        Vector2 pos;
        foreach (Touch t in Input.touches)
        {
            pos = t.position;
            if (t.phase == TouchPhase.Began)
            {
                objectTouched = null;
                if (SwipeID == -1)
                {
                    SwipeID = t.fingerId;
                    StartPos = pos;
                }
                Ray ray = Camera.main.ScreenPointToRay(new Vector3(t.position.x, t.position.y, 0));
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, float.PositiveInfinity))
                {
                    objectTouched = hit.collider.gameObject;
                    if (objectTouched != null)
                    {
                        objectTouched.SendMessage("OnTouchBegins", t, SendMessageOptions.DontRequireReceiver);
                        fingerObjectMap.Add(t.fingerId, objectTouched);
                    }
                }
       
    
                // The cast is needed because Unity's overloaded equality reports a destroyed
                // object as null, while a plain interface reference would not, and listeners that
                // are not Unity objects are never removed here.
                globalTouchListeners.RemoveAll(x => x is Object && (Object)x == null);
                // Listeners hear about every new touch, getting null when no collider was hit.
                globalTouchListeners.ForEach(x => x.OnGlobalTouchBegins(objectTouched));
                
            }
            else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
            {
                if (fingerObjectMap.TryGetValue(t.fingerId, out objectTouched))
                {
                    if (objectTouched != null)
                    {
                        objectTouched.SendMessage("OnTouchEnds", t, SendMessageOptions.DontRequireReceiver);
                    }
                    
                    Ray ray = Camera.main.ScreenPointToRay(new Vector3(t.position.x, t.position.y, 0));
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, float.PositiveInfinity))
                    {
                        //when the finger who touched object is released hitting the collider again...onTouchup is raised
                        if (objectTouched == hit.collider.gameObject)
                        {
                            objectTouched.SendMessage("OnTouchUp", t, SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }
                // Any ending finger clears SwipeID, not only the tracked one, so the next Began
                // touch starts a new swipe.
                fingerObjectMap.Remove(t.fingerId);
                SwipeID = -1;
            }
            else
            {
                if (fingerObjectMap.TryGetValue(t.fingerId, out objectTouched))
                {
                    if (objectTouched != null)
                    {
                        objectTouched.SendMessage("OnTouch", t, SendMessageOptions.DontRequireReceiver);

                        Vector2 Distance = pos - StartPos;

                        // Clearing SwipeID before sending means a finger yields one swipe per
                        // touch. Example: StartPos (100,100) and pos (170,120) give Distance
                        // (70,20), with a length of about 72.8, which is above 50, and |x| beats
                        // |y| with x positive, so OnSwipeRight is sent.
                        if (t.phase == TouchPhase.Moved && Distance.magnitude > minMovement && t.fingerId == SwipeID)
                        {
                            SwipeID = -1;
                            if (Mathf.Abs(Distance.x) > Mathf.Abs(Distance.y))
                            {
                                if (Distance.x > 0)
                                    objectTouched.SendMessage("OnSwipeRight", t, SendMessageOptions.DontRequireReceiver);
                                else
                                    objectTouched.SendMessage("OnSwipeLeft", t, SendMessageOptions.DontRequireReceiver);
                            }
                            else
                            {
                                // Vertical swipes carry the Distance vector as their argument,
                                // while horizontal ones carry the Touch.
                                if (Distance.y > 0)
                                    objectTouched.SendMessage("OnSwipeUp", Distance, SendMessageOptions.DontRequireReceiver);
                                else
                                    objectTouched.SendMessage("OnSwipeDown", Distance, SendMessageOptions.DontRequireReceiver);
                            }
                        }
                    }
                    else
                    {
                        // The mapped object has been destroyed, so its finger is dropped and gets
                        // no more messages.
                        fingerObjectMap.Remove(t.fingerId);
                    }
                }
            }
        }

    }
		
    //
    //static functions
    //
    public static void AddGlobalTouchListener(IGlobalTouchListener globalTouchListener)
    {
        globalTouchListeners.Add(globalTouchListener);
    }

}
