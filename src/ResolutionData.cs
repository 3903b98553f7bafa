/*
 * Asset naming an aspect ratio with low, medium and high resolutions. The Resolution here is this
 * file's class, not Unity's, and defaults to 720×1280.
 */
using UnityEngine;

[System.Serializable]
public class ResolutionData : ScriptableObject {
	public string id = string.Empty;
	public string ratio = string.Empty;
	
	public Resolution lowResolution = new Resolution();
	public Resolution mediumResolution = new Resolution();
	public Resolution highResolution = new Resolution();
}

[System.Serializable]
public class Resolution {
	public int width = 720;
	public int height = 1280;
}
