// Replacement for the NGUI kit's EventDelegate: calls methodName on target.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate () { }
	public EventDelegate (MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public bool Execute ()
	{
		if (target == null || string.IsNullOrEmpty (methodName))
			return false;
		Host.Call (target, methodName, null);
		return true;
	}

	/// <summary>
	/// This stub has no one-shot delegates, while NGUI's version also removes those after calling
	/// them.
	/// </summary>
	public static void Execute (List<EventDelegate> list)
	{
		if (list != null)
			foreach (EventDelegate del in list.ToArray ())
				del.Execute ();
	}
}
