using System;
using System.Collections.Generic;

namespace ZenraNia
{
	/// <summary>
	/// Global messages keyed by an int id. Observers are matched by delegate equality, and removing one that
	/// is not registered does nothing.
	/// </summary>
	public static class MessageKit
	{
		private static readonly Dictionary<int, List<Action>> observers = new Dictionary<int, List<Action>>();

		public static void AddObserver(int messageType, Action handler)
		{
			List<Action> handlers;
			if (!observers.TryGetValue(messageType, out handlers))
			{
				handlers = new List<Action>();
				observers[messageType] = handlers;
			}
			handlers.Add(handler);
		}

		public static void RemoveObserver(int messageType, Action handler)
		{
			List<Action> handlers;
			if (observers.TryGetValue(messageType, out handlers))
			{
				handlers.Remove(handler);
			}
		}

		/// <summary>
		/// Observers are called from a copy, so one may add or remove observers while the message is posted.
		/// </summary>
		public static void Post(int messageType)
		{
			List<Action> handlers;
			if (observers.TryGetValue(messageType, out handlers))
			{
				foreach (Action handler in handlers.ToArray())
				{
					handler();
				}
			}
		}
	}
}
