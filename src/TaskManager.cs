using System.Collections.Generic;

/// <summary>
/// The player's tasks; the menu's task button shows while one is completed.
/// </summary>
public class TaskManager
{
	public List<Task> tasks = new List<Task>();

	public bool HasCompletedTasks()
	{
		return tasks.Exists(task => task.completed);
	}
}
