/*
 * Static access point to the quest database stored as db.dat under the persistent data path, with
 * every method forwarding to that one shared QuestDatabase. Completing a recurring task that has
 * not yet repeated also inserts a follow-up task whose due date comes from DueDateCalculator.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EpicWin;


public class TaskRepository : MonoBehaviour
{
    private static QuestDatabase database = new QuestDatabase(Application.persistentDataPath + "/db.dat");

    public static EpicWin.Task AddTask() {
        EpicWin.Task newTask = new EpicWin.Task();
        
        newTask.Complete = 0;
        newTask.Description = "Test " + System.DateTime.Now;        
        newTask.Epicness = 100f;
        newTask.PositionIndex = 99;
        
        newTask.SetLocalDate(System.DateTime.Today);
        newTask.SetUTCDateAndTime();

        return database.InsertNewQuest(newTask);
    }

    public static IEnumerable<EpicWin.Task> GetTasks()
    {
        return database.GetTodoQuests();
    }

    public static IEnumerable<EpicWin.Task> GetTasksAsList()
    {
        return database.GetTodoQuestsAsList();
    }

    public static EpicWin.Task GetTask(int Quest_Id)
    {
        return database.GetQuest(Quest_Id);
    }

    public static IEnumerable<EpicWin.Task> GetCompletedTasks()
    {
        return database.GetCompletedQuests();
    }

    public static void DeleteAllCompletedQuests() {
        database.DeleteAllCompletedQuests();
    }

    public static void Delete(EpicWin.Task task) {
        database.DeleteOneQuest(task);
    }

    public static void Complete(EpicWin.Task task)
    {
        task.Complete = 1;
        // Only tasks with a recurrence rule and Repeated still at zero spawn a follow-up, and
        // Repeated is raised first, so completing the same task again adds no second copy.
        if ((task.RecurranceRule > 0) && (task.Repeated == 0))
        {
            task.Repeated += 1;
            Insert(NewTaskControl.createNewTask(task, DueDateCalculator.nextDueDate(task)));
        }
        // The original is saved after the follow-up is inserted, which stores its new Complete and
        // Repeated values.
        database.UpdateQuest(task);
    }

    public static EpicWin.Task Insert(EpicWin.Task task)
    {
        return database.InsertNewQuest(task);
    }

    public static void Save(EpicWin.Task task)
    {
        database.UpdateQuest(task);
    }
}
