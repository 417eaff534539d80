/*
 * Base for stepwise work: subclasses advance it in Process and set Result and IsDone, while Cancel
 * only marks it done.
 */
using UnityEngine;

public class Task
{
	public Task()
	{
		IsDone = false;
	}

	public bool IsDone { get; protected set; }
	public object Result { get; protected set; }

	public void Cancel()
	{
		if (IsDone == false)
		{
			IsDone = true;
		}
	}
	public virtual void Process()
	{
	}
}
