/*
 * Wraps a music AudioSource and a choir AudioSource and starts both silent on Awake. Play starts
 * only the main source, and Fade tweens that source's volume over time with DOTween.
 */
using UnityEngine;
using DG.Tweening;

public class BGMPlayer : MonoBehaviour
{
	public AudioSource audioSource;
	public AudioSource choirSource;

	void Awake()
	{
		Volume = 0;
		ChoirVolume = 0;
	}

	public void Play()
	{
		audioSource.Play();
	}

	public void Fade(float volume, float duration)
	{
		DOTween.To(() => Volume, x => Volume = x, volume, duration);
	}

	public float Volume
	{
		get { return audioSource.volume; }
		set { audioSource.volume = value; }
	}

	public float ChoirVolume
	{
		get { return choirSource.volume; }
		set { choirSource.volume = value; }
	}
}
