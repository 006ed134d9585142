using System.Collections.Generic;
using UnityEngine;

namespace ZenraNia
{
	/// <summary>
	/// Plays clips on audio sources it owns. Music and voice have one source each, so a new clip replaces
	/// the one playing; effects take the first effect source that is not playing, or a new one.
	/// </summary>
	public class SoundKit : MonoBehaviour
	{
		private readonly Dictionary<SoundKitChannel, List<AudioSource>> channelSources = new Dictionary<SoundKitChannel, List<AudioSource>>();

		public AudioSource PlayClip(AudioClip clip, SoundKitChannel channel = SoundKitChannel.SFX_CHANNEL)
		{
			List<AudioSource> sources;
			if (!channelSources.TryGetValue(channel, out sources))
			{
				sources = new List<AudioSource>();
				channelSources[channel] = sources;
			}

			AudioSource source = null;
			if (channel == SoundKitChannel.SFX_CHANNEL)
			{
				source = sources.Find(s => !s.isPlaying);
			}
			else if (sources.Count > 0)
			{
				source = sources[0];
			}
			if (source == null)
			{
				source = gameObject.AddComponent<AudioSource>();
				sources.Add(source);
			}

			// A reused source starts like a new one; callers set loop and volume after this.
			source.loop = false;
			source.volume = 1;
			return PlayClip(clip, source);
		}

		public AudioSource PlayClip(AudioClip clip, AudioSource source)
		{
			source.clip = clip;
			source.Play();
			return source;
		}
	}
}
