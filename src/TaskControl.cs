/*
 * Drives one row of the to-do list. SetTask stores the Task and sends its description and epicness
 * to child objects by message. A hold runs from StartCompletingTask, which stamps Time.time, to
 * EndCompletingTask. If released before holdTime, that only stops the fight audio; otherwise it
 * completes the task, grants experience, checks for loot, shows at most one celebration animation
 * and rebuilds the parent list. The touch handlers share the swiped flag: OnTouchBegins clears it,
 * any swipe sets it, and OnTouchUp opens the editor only while it is clear.
 */
using EpicWin;
using UnityEngine;

/// <summary>
/// One row of the to-do list. Holding its epicness rosette fights the task: let go after holdTime
/// seconds and it is completed.
/// </summary>
public class TaskControl : PositionControl, IGlobalTouchListener
{
    public float holdTime = 1f;
    float timeStartedCompleting;
    bool swiped;

    private Animator animator;

    private Task task;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        // Registering on wake lets a touch that begins anywhere in the scene reach
        // OnGlobalTouchBegins, even one that does not start on this row.
        TouchControl.AddGlobalTouchListener(this);
    }

    private void UpdateDescription()
    {
        var description = task.Description;
        // A null or empty description shows as "Unnamed Task"; the stored Description is left
        // unchanged.
        var descriptionText = string.IsNullOrEmpty(description) ? "Unnamed Task" : description;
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

    private void StartCompletingTask()
    {
        timeStartedCompleting = Time.time;
        AudioControl.PlayFightingAudio();
    }

    private void CompletingTask()
    {
        // The fight goes on while the rosette is held.
    }

    private void EndCompletingTask()
    {
        // Example: a hold stamped at 10.0 s and released at 10.6 s with holdTime 1 gives 0.6 < 1,
        // so the fight sound stops and nothing is saved.
        if (Time.time - timeStartedCompleting < holdTime)
        {
            AudioControl.StopAudio();
            return;
        }

        TaskRepository.Complete(task);
        // The level is read before and after addExp, so levelGained is true only when this task's
        // experience raised the active avatar's level.
        var levelBefore = AvatarRepository.GetActiveAvatar().XP_Currentlevel;
        AvatarRepository.addExp(task.Epicness, task.QuestType);
        var levelGained = AvatarRepository.GetActiveAvatar().XP_Currentlevel > levelBefore;
        var lootID = LootsAcquiredRepository.reachedNextLoot(task, task.Description, task.Epicness);
        // reachedNextLoot answers an empty string when no loot was reached.
        var lootFound = lootID != string.Empty;

        AudioControl.PlayFightingEndAudio();
        AudioControl.PlaySuckUpAudio();
        if (lootFound)
        {
            VariablesPassing.loot_ID = lootID;
            VariablesPassing.new_loot_acquired = true;
        }
        var animations = GameObject.Find("Animations").transform;
        // A level-up wins over loot. When both happen, only LevelUp shows, and it is told through
        // LootFoundPending that loot is waiting, which VariablesPassing already holds.
        if (levelGained)
        {
            var levelUp = ShowAnimation(animations.Find("LevelUp").gameObject);
            levelUp.GetComponentInChildren<LevelUpAnimation>(true).LootFoundPending = lootFound;
            AudioControl.PlayLevelUpAudio();
        }
        else if (lootFound)
        {
            ShowAnimation(animations.Find("LootFound").gameObject);
            AudioControl.PlayLootFoundAudio();
        }
        StartCoroutine(parent.RefreshFromDB(false));
    }

    private static GameObject ShowAnimation(GameObject animation)
    {
        animation.SetActive(true);
        animation.GetComponent<Animator>().SetBool("Move", true);
        return animation;
    }

    private void OnTouchBegins()
    {
        swiped = false;
    }

    public void OnSwipeLeft()
    {
        // A left swipe raises isDeleting. It is lowered by a right swipe or by a later touch that
        // begins away from a delete button.
        swiped = true;
        animator.SetBool("isDeleting", true);
    }

    public void OnSwipeRight()
    {
        swiped = true;
        animator.SetBool("isDeleting", false);
    }

    public void OnSwipeUp()
    {
        swiped = true;
    }

    public void OnSwipeDown()
    {
        swiped = true;
    }

    /// <summary>
    /// A tap, not a swipe, opens the task in the editor.
    /// </summary>
    private void OnTouchUp()
    {
        if (!swiped)
        {
            EditTaskControl.SetTask(task, false);
            Application.LoadLevel("EditTask");
        }
    }

    private void DeleteTask()
    {
        Debug.Log("Deleting Task");
        TaskRepository.Delete(task);
        AudioControl.PlayDeleteAudio();
        StartCoroutine(parent.RefreshFromDB(false));
    }

    #region IGlobalTouchListener implementation

    public void OnGlobalTouchBegins(GameObject objectTouched)
    {
        // A touch that begins on empty space, or on any object without a DeleteControl, folds this
        // row's delete state back.
        if (objectTouched == null || objectTouched.GetComponent<DeleteControl>() == null)
        {
            // animator stays null when the object has no Animator component.
            if (animator != null)
            {
                animator.SetBool("isDeleting", false);
            }
        }
    }

    #endregion
}
