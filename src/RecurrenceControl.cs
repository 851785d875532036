using UnityEngine;
using EpicWin;

/// <summary>
/// The repeat menu's controller; it keeps the task whose repeat rule the menu edits.
/// </summary>
public class RecurrenceControl : MonoBehaviour
{
	public static Task CurrentTask;

	public static void Init(Task task)
	{
		CurrentTask = task;
	}
}
