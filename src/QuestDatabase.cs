/*
 * Stores quests as rows of the Task table in an SQLite file. It offers lookups, to-do and
 * completed listings, deletes and per-type score totals. The constructor creates the table, so
 * every other method can rely on it existing.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SQLite;
using System.Linq;
using EpicWin;

public class QuestDatabase : SQLiteConnection
{
    public QuestDatabase(string path)
        : base(path, false)
    {
        CreateTable<Task>(CreateFlags.None);
    }

    public Task InsertNewQuest(Task quest)
    {
        this.Insert(quest);
        return quest;
    }

    public IEnumerable<Task> GetQuests()
    {
        return Table<Task>().OrderBy(s => s.Quest_Id);
    }

    public Task GetQuest(int Quest_Id)
    {
        var task = Table<Task>().OrderBy(s => s.Quest_Id).Where(task2 => task2.Quest_Id == Quest_Id);
        // Returns null when no row has this id.
        return task.Any() ? task.First() : null;
    }

    public IEnumerable<Task> GetCompletedQuests()
    {
            
        var task = Table<Task>().Where(t => t.Complete == 1).OrderBy(t => t.DueDate).ToList();
        // This sort runs in memory and is stable, so quests that share a local date keep their
        // DueDate order, with the newest date first.
        return task.OrderByDescending(t => t.GetDateTimeLocal().Date);
    }

    public IEnumerable<Task> GetTodoQuests()
    {
        return Table<Task>().Where(t => t.Complete == 0).OrderBy(t => t.DueDate).OrderBy(t => t.PositionIndex);
    }

    public IEnumerable<Task> GetTodoQuestsAsList()
    {
        var task = Table<Task>().Where(t => t.Complete == 0).OrderBy(t => t.DueDate).OrderBy(t => t.PositionIndex).ToList();
        // Sorts in memory by local calendar date, then by PositionIndex within a day.
        return task.OrderBy(t => t.GetDateTimeLocal().Date).ThenBy(t => t.PositionIndex);
    }

    public void DeleteAllCompletedQuests()
    {
        Execute("delete from Task where Complete = 1");
    }

    public void DeleteOneQuest(Task quest)
    {
        Debug.Log(String.Format("delete from Task where Quest_Id = {0}", quest.Quest_Id));
        // The id is bound to the ? placeholder.
        Execute("delete from Task where Quest_Id = ?", quest.Quest_Id);
    }

    public void UpdateQuest(Task quest)
    {
        Update(quest);
    }

    public IEnumerable<ProfileStat> GetProfileStats()
    {
        // Only completed quests count, and each QuestType gets the sum of its Epicness.
        return Table<Task>()
            .Where(t => t.Complete == 1)
            .GroupBy(t => t.QuestType, t => t)
            .Select(g => new ProfileStat
            {
                QuestType = g.Key,
                Score = g.Sum(x => x.Epicness)
            });
    }

    public bool ExceedInitialUsage()
    {
        // True from 16 rows up, whether complete or not.
        return Table<Task>().Select(t => t).Count() > 15;
    }

    public bool ExceedHappyUsage()
    {
        // True once 14 or more quests are complete.
        return Table<Task>().Where(t => t.Complete == 1).Count() > 13;
    }
}
