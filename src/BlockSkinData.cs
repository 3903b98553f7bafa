/*
 * Asset describing one block skin: background textures, particle colours and a looping list of
 * skin items. The index advances through the items and picks a horizontal slice of the background
 * colour texture.
 */
using UnityEngine;

[System.Serializable]
public class BlockSkinData : ScriptableObject {
	public string id = string.Empty;

	public Texture2D bgColorTexture;
	public Texture2D bgOverlayTexture;
	public Texture2D coverTexture;

	public Color particleColor1 = Color.white;
	public Color particleColor2 = Color.white;

	public BlockSkinItemData[] blockSkinItemDatas;
	
	int index;

	public void Reset() {
		index = 0;
	}

	public BlockSkinItemData GetBlockSkinItemByIndex(int num) {
		return blockSkinItemDatas[num];
	}

	public BlockSkinItemData CurrentBlockSkinItem {
		get { return blockSkinItemDatas[index]; }
	}

	/// <summary>
	/// Advances before reading, so the first call after Reset returns item 1, not item 0, and the
	/// index wraps after the last item.
	/// </summary>
	public BlockSkinItemData GetNextBlockSkinItem() {
		index++;
		if(index==blockSkinItemDatas.Length) index = 0;
		return blockSkinItemDatas[index];
	}

	public Color UpperColor {
		// Samples near the top of the texture at u equal to index over item count, e.g. 4 items at
		// index 2 read u 0.5; BottomColor reads the same column near the bottom.
		get { return bgColorTexture.GetPixelBilinear(Interval*Index,0.9f); }
	}

	public Color BottomColor {
		get { return bgColorTexture.GetPixelBilinear(Interval*Index,0.1f); }
	}
	
	public float Index {
		get { return index; }
	}

	public float Interval {
		get { return 1f/blockSkinItemDatas.Length; }
	}
}
