/*
 * Runs a database round trip on every GUI event: it opens a separate test file, inserts a quest,
 * lists the descriptions of all stored quests in a text field, then deletes that quest. Any
 * exception replaces the list with its source, message and stack trace.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EpicWin;

public class TestDB : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {
        string displayResult = string.Empty;
        try
        {
            var theQuestDatabase = new QuestDatabase(Application.persistentDataPath + "/TestNewSQLite.db");

            // Add a row
            var theQuest = new EpicWin.Task();
            theQuest.Description = "A new quest";
            theQuest.Quest_Id = 1;
            theQuestDatabase.InsertNewQuest(theQuest);

            // Retrieve it
            IEnumerable<EpicWin.Task> theQuests = theQuestDatabase.GetQuests();
            foreach (EpicWin.Task q in theQuests)
            {
                displayResult += q.Description + " ";
            }
            // The string is rebuilt on each OnGUI call, so anything typed into the field is not
            // kept.
            displayResult = GUI.TextField(new Rect(0, 10, 500, 400), displayResult, 2000);

            theQuestDatabase.DeleteOneQuest(theQuest);
        }
        catch (Exception ex)
        {
            displayResult = ex.Source + "\n" + ex.Message + "\n" + ex.StackTrace;
            displayResult = GUI.TextField(new Rect(0, 10, 500, 400), displayResult, 2000);
        }
    }
}
