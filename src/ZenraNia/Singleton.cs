using UnityEngine;

namespace ZenraNia
{
	/// <summary>
	/// Scene singleton. The instance is looked up on first use, not registered in Awake, because subclasses
	/// such as GameDelegate and GameUIManager declare their own private Awake. A destroyed instance is looked
	/// up again.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T cachedInstance;

		public static T instance
		{
			get
			{
				if (cachedInstance == null)
				{
					cachedInstance = FindObjectOfType<T>();
				}
				return cachedInstance;
			}
		}
	}
}
