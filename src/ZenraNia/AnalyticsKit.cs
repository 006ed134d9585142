using System.Collections.Generic;
using UnityEngine.Analytics;

namespace ZenraNia
{
	/// <summary>
	/// Posts the game's custom events to the analytics service.
	/// </summary>
	public class AnalyticsKit
	{
		public void Post(string eventName, Dictionary<string, object> parameters)
		{
			Analytics.CustomEvent(eventName, parameters);
		}
	}
}
