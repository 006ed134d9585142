using UnityEngine;

namespace ZenraNia
{
	/// <summary>
	/// The parental control screen, opened once the parental gate is passed.
	/// </summary>
	public class ParentalControl : MonoBehaviour
	{
		public GameObject controlWindow;

		public void Show()
		{
			controlWindow.SetActive(true);
		}
	}
}
