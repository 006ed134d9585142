using System.Runtime.CompilerServices;
using UnityEngine.Analytics;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Events;
using DG.Tweening;

namespace ZenraNia{
	/// <summary>
	/// Audio channel a clip is played on.
	/// </summary>
	public enum SoundKitChannel{
		/// <summary>
		/// Channel passed to soundKit.PlayClip. Drop sounds use SFX_CHANNEL.
		/// </summary>
		MUSIC_CHANNEL,
		SFX_CHANNEL,
		VOICE_CHANNEL,
	}

	/// <summary>
	/// This enum define language that will be load for Application Words.
	/// </summary>
	public enum SupportedLanguage{
		/// <summary>
		/// English is 0, so any unset language field reads as English. Append new languages only.
		/// </summary>
		English,
		Spanish,
		Portuguese,
		Russian,
		French,
		Italian,
		German,
		Swedish,
		Korean,
		Japanese,
		Chinese
	}
}
