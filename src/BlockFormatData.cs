/*
 * Asset holding creature scale limits and per-position block formats used to place, size and shade
 * blocks. Each BlockFormat turns its scalars into vectors, with location moving only along Y.
 */
using UnityEngine;

public class BlockFormatData : ScriptableObject {
	public float defaultCreatureScale = 1f;
	public float reduceCreatureScale = 0.98f;
	public float minimumCreatureScale = 0.3f;
	public BlockFormat[] blockFormats;
	public Color fittingHighlightColor = Color.white;
	
	public BlockFormatData() {
		
	}
}

[System.Serializable]
public class BlockFormat {
	public float location = 0;
	public float rotationRatio = 1f;
	public float scale = 1f;
	public float height = 1f;
	public float brightness = 1f;
	
	public BlockFormat() {
		
	}

	public Vector3 LocationVector {
		get { return new Vector3(0, location, 0); }
	}

	/// <summary>
	/// Scale sets both horizontal axes, so a block's footprint stays square while height stretches
	/// only Y.
	/// </summary>
	public Vector3 ScaleVector {
		get { return new Vector3(scale, height, scale); }
	}
}
