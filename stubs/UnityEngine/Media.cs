// Stand-in for UnityEngine's audio, animation and particle components: they keep their state and print what starts playing.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		// Length in seconds; 0 = unknown (a one-shot source then plays until stopped).
		[SerializeField] float clipLength;

		public float length { get { return clipLength; } set { clipLength = value; } }
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1;
		public static bool pause { get; set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		[SerializeField] float sourceVolume = 1, sourcePitch = 1, startTime;
		public bool loop, mute, playOnAwake = true;
		[NonSerialized] bool playing, paused;
		[NonSerialized] float startedAt;

		public float volume { get { return sourceVolume; } set { sourceVolume = Mathf.Clamp01(value); } }
		public float pitch { get { return sourcePitch; } set { sourcePitch = value; } }

		public float time
		{
			get { return playing ? startTime + (EngineHost.GameTime - startedAt) * sourcePitch : startTime; }
			set
			{
				startTime = value;
				startedAt = EngineHost.GameTime;
			}
		}

		// A non-looping clip with a known length stops by itself at its end (in unscaled time).
		public bool isPlaying
		{
			get
			{
				if (playing && !loop && clip != null && clip.length > 0 && time >= clip.length)
				{
					playing = false;
					startTime = 0;
				}
				return playing;
			}
		}

		string Line(AudioClip c)
		{
			string s = "[audio] " + (c != null ? c.name : gameObject.name);
			s = sourcePitch != 1 ? s + " pitch " + sourcePitch.ToString("0.##", CultureInfo.InvariantCulture) : s;
			// Not heard while the listener is paused or at volume 0.
			return s + (AudioListener.pause ? " (listener paused)" : AudioListener.volume <= 0 ? " (muted)" : "");
		}

		public void Play()
		{
			if (!playing)
			{
				startedAt = EngineHost.GameTime;
			}
			playing = true;
			paused = false;
			EngineHost.Print(Line(clip));
		}

		public void PlayOneShot(AudioClip c, float volumeScale = 1)
		{
			EngineHost.Print(Line(c));
		}

		public void Stop()
		{
			playing = paused = false;
			startTime = 0;
		}

		public void Pause()
		{
			if (isPlaying)
			{
				startTime = time;
				playing = false;
				paused = true;
			}
		}

		public void UnPause()
		{
			if (paused)
			{
				startedAt = EngineHost.GameTime;
				playing = true;
				paused = false;
			}
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		// The state last asked for with Play (for the player; Unity keeps it in its state machine).
		public string CurrentState;
		[NonSerialized] Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			CurrentState = stateName;
		}

		Dictionary<string, object> Parameters => parameters ?? (parameters = new Dictionary<string, object>());

		public void SetTrigger(string name) => Parameters[name] = true;
		public void ResetTrigger(string name) => Parameters.Remove(name);
		public void SetBool(string name, bool value) => Parameters[name] = value;
		public void SetInteger(string name, int value) => Parameters[name] = value;
		public void SetFloat(string name, float value) => Parameters[name] = value;
		public bool GetBool(string name) => Parameters.TryGetValue(name, out object v) && v is bool b && b;
		public int GetInteger(string name) => Parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
		public float GetFloat(string name) => Parameters.TryGetValue(name, out object v) && v is float f ? f : 0;
	}

	public class ParticleSystem : Component
	{
		// Particles emitted so far with Emit (for the player).
		public int EmittedCount;
		[NonSerialized] bool playing;

		public bool isPlaying => playing;

		public void Emit(int count)
		{
			EmittedCount += count;
		}

		public void Play(bool withChildren = true)
		{
			playing = true;
		}

		public void Stop(bool withChildren = true)
		{
			playing = false;
		}

		public void Pause(bool withChildren = true)
		{
			playing = false;
		}

		public void Clear(bool withChildren = true) { }
	}
}
