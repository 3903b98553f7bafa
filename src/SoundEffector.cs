using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sound effects by name (the name of each source's clip), the fit melody that
/// climbs a note per combo step, and the melody of a completed challenge.
/// </summary>
public class SoundEffector : MonoBehaviour
{
	public AudioSource[] sounds;
	public AudioSource melody;
	public AudioSource completeMelody;

	// Pitches of the melody's notes, a major scale over one octave; combo 1 plays the first note
	// and the melody starts over after the last.
	public static readonly float[] MajorScale = { 1f, 1.1225f, 1.2599f, 1.3348f, 1.4983f, 1.6818f, 1.8877f, 2f };
	public float[] melodyPitches = (float[])MajorScale.Clone();

	private Dictionary<string, AudioSource> soundsByName;
	private bool mute;

	public void PlaySound(string soundName, float volume = 1f, float pitch = 1f)
	{
		if (mute)
		{
			return;
		}
		if (soundsByName == null)
		{
			soundsByName = new Dictionary<string, AudioSource>();
			foreach (AudioSource source in sounds)
			{
				soundsByName[source.clip.name] = source;
			}
		}

		AudioSource sound;
		if (!soundsByName.TryGetValue(soundName, out sound))
		{
			Debug.LogError("[SoundEffector] No sound named " + soundName);
			return;
		}
		sound.volume = volume;
		sound.pitch = pitch;
		sound.Play();
	}

	public void PlayMelody(int step)
	{
		if (mute)
		{
			return;
		}
		int note = (System.Math.Max(step, 1) - 1) % melodyPitches.Length;
		melody.pitch = melodyPitches[note];
		melody.Play();
	}

	public void PlayCompleteMelody()
	{
		if (mute)
		{
			return;
		}
		completeMelody.Play();
	}

	/// <summary>
	/// While muted no sound starts.
	/// </summary>
	public bool Mute
	{
		set { mute = value; }
	}
}
