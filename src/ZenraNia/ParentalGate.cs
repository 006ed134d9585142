using System;
using UnityEngine;
using UnityEngine.UI;

namespace ZenraNia
{
	/// <summary>
	/// Adult check before purchases and settings: asks a multiplication a young child cannot answer and
	/// calls back only on the right answer. Any answer closes the gate.
	/// </summary>
	public class ParentalGate : MonoBehaviour
	{
		public GameObject gateWindow;
		public Text titleText;
		public Text questionText;

		private int expectedAnswer;
		private Action onGatePassed;

		public void Show(string title, Action onPassed)
		{
			int firstFactor = UnityEngine.Random.Range(6, 10);
			int secondFactor = UnityEngine.Random.Range(6, 10);
			expectedAnswer = firstFactor * secondFactor;
			onGatePassed = onPassed;

			titleText.text = title;
			questionText.text = firstFactor + " x " + secondFactor + " = ?";
			gateWindow.SetActive(true);
		}

		/// <summary>
		/// Called by the gate's keypad with the number the adult entered.
		/// </summary>
		public void Answer(int answer)
		{
			Action passed = answer == expectedAnswer ? onGatePassed : null;
			onGatePassed = null;
			gateWindow.SetActive(false);

			if (passed != null)
			{
				passed();
			}
		}
	}
}
