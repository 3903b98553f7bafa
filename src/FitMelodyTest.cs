/*
 * Draws one button per configured pitch. Pressing a button rewinds the audio source to its start
 * and plays it at that pitch.
 */
using GaldaBex.Utils;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class FitMelodyTest : MonoBehaviour {
    public List<float> melodyPitches;
    public AudioSource audioSource;
	
    private void OnGUI()
    {
        foreach(float f in melodyPitches)
        {
            if(GUILayout.Button(f.ToString()))
            {
                audioSource.pitch = f;
                audioSource.time = 0;
                audioSource.Play();
            }
        }
    }
}
