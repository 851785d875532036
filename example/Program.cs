// The start: does the engine's part for the game's first scene, the object holding AppStartControl,
// runs a few frames and prints the level loaded and the tasks now in the database.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        new GameObject("AppStart").AddComponent<AppStartControl>();
        Host.Frames(3);
        Console.WriteLine("Level loaded: " + (Application.loadedLevelName == string.Empty ? "(none)" : Application.loadedLevelName));
        Console.WriteLine("Tasks:");
        foreach (var task in TaskRepository.GetTasksAsList())
            Console.WriteLine("  " + task);
    }
}
