/*
 * Delivers named notifications to the components that asked for them. A post calls the method of
 * that name on each observer through SendMessage, with the notification's data as the argument.
 */
using System.Collections.Generic;
using UnityEngine;
using IxlaVel.Gaming.Engine;

public static class NotificationCentre
{
	static Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public static void AddObserver(Component observer, string name)
	{
		List<Component> list;
		if (!observers.TryGetValue(name, out list))
		{
			list = new List<Component>();
			observers[name] = list;
		}
		list.Add(observer);
	}

	public static void PostNotification(Component sender, string name)
	{
		PostNotification(new Notification(sender, name));
	}

	/// <summary>
	/// Goes over a copy of the observers, since a handler may add observers or load a scene.
	/// Destroyed observers are dropped.
	/// </summary>
	public static void PostNotification(Notification notification)
	{
		List<Component> list;
		if (!observers.TryGetValue(notification.FunctionName, out list))
		{
			return;
		}
		foreach (Component observer in list.ToArray())
		{
			if (observer == null)
			{
				list.Remove(observer);
				continue;
			}
			observer.SendMessage(notification.FunctionName, notification.Data, SendMessageOptions.DontRequireReceiver);
		}
	}
}
