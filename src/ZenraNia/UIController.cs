using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;

namespace ZenraNia
{
	/// <summary>
	/// The UI shared by the game's screens: the camera blurs behind popups, the parental gate and the
	/// parental control screen.
	/// </summary>
	public class UIController : Singleton<UIController>
	{
		public ParentalGate parentalGate;
		public ParentalControl parentalControl;

		private readonly List<BlurOptimized> cameraBlurs = new List<BlurOptimized>();

		public void AddCameraBlur(BlurOptimized blur)
		{
			cameraBlurs.Add(blur);
		}

		/// <summary>
		/// The blur is switched off at once; the effect has no fade here, so isAnimated changes nothing.
		/// </summary>
		public void HideBlur(bool isAnimated)
		{
			foreach (BlurOptimized blur in cameraBlurs)
			{
				blur.enabled = false;
			}
		}
	}
}
