/*
 * Keeps one multicast delegate per message type. Adding combines an observer into it, and removing
 * takes the observer out. Posting calls every combined observer with the value, on the caller's
 * thread.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Posts game messages to the observers of their type, with an optional value.
/// </summary>
public static class MessageDispatcher
{
	private static Dictionary<RSMessageType, Action<object>> mObservers = new Dictionary<RSMessageType, Action<object>>();

	public static void AddObserverWithParam(Action<object> observer, RSMessageType type)
	{
		Action<object> have;
		mObservers.TryGetValue(type, out have);
		// For a new type, have is null, and null plus a delegate gives that delegate; adding the
		// same observer twice makes it run twice per post.
		mObservers[type] = have + observer;
	}

	public static void RemoveObserverWithParam(Action<object> observer, RSMessageType type)
	{
		Action<object> have;
		if (mObservers.TryGetValue(type, out have))
		{
			// Removing the last observer leaves null under the type, which PostMessage checks for.
			mObservers[type] = have - observer;
		}
	}

	public static void PostMessage(RSMessageType type)
	{
		PostMessage(type, null);
	}

	public static void PostMessage(RSMessageType type, object param)
	{
		Action<object> observers;
		if (mObservers.TryGetValue(type, out observers) && observers != null)
		{
			observers(param);
		}
	}
}
