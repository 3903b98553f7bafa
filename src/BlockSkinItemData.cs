/*
 * Assets pairing inner, outer and top faces with multiply and matcap textures.
 */
using UnityEngine;

[System.Serializable]
public class BlockSkinItemData : ScriptableObject {
	public BlockSkinMaterial inner;
	public BlockSkinMaterial outer;
	public BlockSkinMaterial top;
}

[System.Serializable]
public class BlockSkinMaterial {
	public Texture2D multiplyTexture;
	public Texture2D matcapTexture;
}
