/*
 * Drives one completed-task row through its Animator. Touch callbacks set taskPressed, touchTime,
 * isDeleting and isScrolling, and the animator's current state decides the outcome. While the
 * state is Idle or Scrolling, the grandparent ScrollRect may scroll vertically; otherwise vertical
 * scrolling is locked. Releasing in the Selected state passes the task to EditTaskControl and
 * loads CompletedEditTask. SetTask fills the description and epicness children by SendMessage, and
 * DeleteTask removes the task and has the parent list rebuild itself.
 */
using EpicWin;
using UnityEngine;
using UnityEngine.UI;

public class CompletedTaskControl : CompletedPositionControl, IGlobalTouchListener
{
    public float scrollSpeed = 0.3f;
    public float speed;
    float timeLastPressed;

    private Animator animator;

    private Task task;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        // Registering here lets a touch anywhere on screen reach OnGlobalTouchBegins, which can
        // close an open delete state.
        TouchControl.AddGlobalTouchListener(this);
    }

    private void OnTouchBegins()
    {
        timeLastPressed = Time.time;
    }

    private void OnTouch(Touch touch)
    {
    	AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);

        if( state.IsName("Idle") || state.IsName("Scrolling")){
    		transform.parent.parent.GetComponent<ScrollRect>().vertical = true;
    	} else {
    		transform.parent.parent.GetComponent<ScrollRect>().vertical = false;
    	}

        // Seconds since OnTouchBegins: pressed at 3.0 s and checked at 3.4 s gives 0.4, which is
        // sent to the animator on every touch callback.
        float touchTime = Time.time - timeLastPressed;
        animator.SetBool("taskPressed", true);
        animator.SetFloat("touchTime", touchTime);
    }

    public void OnSwipeLeft()
    {
        animator.SetBool("isDeleting", true);
    }

    public void OnSwipeRight()
    {
        animator.SetBool("isDeleting", false);
    }

    public void SetScrolling(bool isScrolling)
    {
        animator.SetBool("isScrolling", isScrolling);
    }

    void OnTouchEnds(Touch touch)
    {
    	if( animator.GetCurrentAnimatorStateInfo(0).IsName("Selected") ){
    		// The state is checked before taskPressed is cleared below, so the animator has not
    		// yet left Selected.
    		EditTaskControl.SetTask(task, false);
            Application.LoadLevel("CompletedEditTask");
    	}

        animator.SetBool("taskPressed", false);
        animator.SetBool("isScrolling", false);

        // Vertical scrolling is always restored on release, whichever state locked it during the
        // touch.
        transform.parent.parent.GetComponent<ScrollRect>().vertical = true;
    }

    private Vector3 GetTargetPosition(Touch touch)
    {
        var centerOfScreen = Camera.main.transform.InverseTransformPoint(0, 0, 0);
        var touchPosition = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, centerOfScreen.z));
        var newPosition = new Vector3(transform.position.x, touchPosition.y, touchPosition.z);

        return newPosition;
    }

    private void UpdateDescription()
    {
        var description = task.Description;
        // An empty description is shown as "Unnamed Task"; the stored task is left unchanged.
        var descriptionText = (description == string.Empty) ? "Unnamed Task" : description;
        transform.Find("taskDescription").SendMessage("UpdateDescription", descriptionText);
    }

    private void UpdateEpicness()
    {
        transform.Find("epicnessButton").SendMessage("UpdateEpicness", task.Epicness);
    }

    public void SetTask(Task task)
    {
        this.task = task;
        UpdateDescription();
        UpdateEpicness();
    }

	private void DeleteTask()
	{
		Debug.Log ("Deleting Task");
		TaskRepository.Delete (task);
		AudioControl.PlayDeleteAudio ();
		// Without yielding, the list is destroyed and rebuilt in a single coroutine step rather
		// than one task per frame.
		StartCoroutine(parent.RefreshFromDB (false));
	}
    
    void State_Idle()
    {

    }

    #region IGlobalTouchListener implementation

    public void OnGlobalTouchBegins (GameObject objectTouched)
    {
        // A touch on nothing, or on an object without DeleteControl, closes the delete state; a
        // touch on the delete control itself leaves it open.
        if (objectTouched == null || objectTouched.GetComponent<DeleteControl> () == null)
        {
            if (animator != null)
            {
                animator.SetBool("isDeleting", false);
            }
        }
    }

    #endregion
}
