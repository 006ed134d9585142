using System;

namespace ZenraNia
{
	/// <summary>
	/// The app's settings. isFullVersion is not a setting: only a paid purchase sets it, through StoreKit.
	/// </summary>
	[Serializable]
	public class AppDefinition
	{
		public string inAppId;

		public bool isFullVersion { get; internal set; }
	}
}
