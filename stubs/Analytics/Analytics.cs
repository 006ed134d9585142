// Stand-in for Unity's analytics service (namespace UnityEngine.Analytics): records the custom events the
// game posts, and sends nothing anywhere.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static readonly List<KeyValuePair<string, IDictionary<string, object>>> postedEvents =
			new List<KeyValuePair<string, IDictionary<string, object>>>();

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			postedEvents.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
		}
	}
}
