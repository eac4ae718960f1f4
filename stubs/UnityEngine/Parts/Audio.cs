// Stand-in for the engine's audio (no sound here): sources, clips and mixers keep their state.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public float spatialBlend { get; set; }
		public float dopplerLevel { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public AudioRolloffMode rolloffMode { get; set; }
		bool playing;
		float endTime;

		// Playing from Play until Stop; a clip with a known length ends by itself unless it loops (audio runs in real time).
		public bool isPlaying { get { return playing && (loop || endTime <= 0f || Time.unscaledTime < endTime); } }

		public void Play() { PlayDelayed(0f); }
		public void PlayDelayed(float delay) { Begin(clip, delay); }
		public void PlayOneShot(AudioClip oneShot) { Begin(oneShot, 0f); }
		public void Stop() { playing = false; }

		void Begin(AudioClip c, float delay)
		{
			playing = true;
			endTime = c != null && c.length > 0f ? Time.unscaledTime + delay + c.length / Mathf.Abs(pitch) : 0f;
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		Dictionary<string, AudioMixerSnapshot> snapshots = new Dictionary<string, AudioMixerSnapshot>();
		// The snapshot the last TransitionTo moved this mixer to.
		public AudioMixerSnapshot currentSnapshot { get; internal set; }
		public AudioMixerSnapshot FindSnapshot(string name)
		{
			AudioMixerSnapshot s;
			if (!snapshots.TryGetValue(name, out s)) snapshots[name] = s = new AudioMixerSnapshot { name = name, audioMixer = this };
			return s;
		}
	}

	public class AudioMixerSnapshot : Object
	{
		public AudioMixer audioMixer { get; internal set; }
		public void TransitionTo(float timeToReach) { audioMixer.currentSnapshot = this; }
	}
}
