/*
 * Purchasable theme tying a creature prefab to a cycle of block skins. isAvailable, set at
 * runtime, decides whether BlockSkin returns the current skin or the locked placeholder. The ID
 * combines the creature's name with the first skin's id, and PlayerData stores that ID.
 */
using UnityEngine;

[System.Serializable]
public class ThemeData : ScriptableObject {
	public int price = 0;
	public PurchaseType purchaseType = PurchaseType.Coin;
	
	[System.NonSerialized] public bool isAvailable = false;

	[SerializeField] GameObject creaturePrefab;
	[SerializeField] GameObject creatureSadPrefab;
	
	[SerializeField] BlockSkinData[] blockSkinDatas;
	[SerializeField] BlockSkinData lockedSkinData;
	int currentBlockSkinIndex;
	
	public void Initialize() {
		currentBlockSkinIndex = 0;
	}
	
	public GameObject CreaturePrefab {
		get { return creaturePrefab; }
	}

	public GameObject CreatureSadPrefab {
		get { return creatureSadPrefab; }
	}

	public BlockSkinData BlockSkin {
		// Locked themes always show lockedSkinData, whatever the current index.
		get { return (isAvailable) ? blockSkinDatas[currentBlockSkinIndex] : lockedSkinData; }
	}

	public void NextBlockSkin() {
		currentBlockSkinIndex++;
		if(currentBlockSkinIndex==blockSkinDatas.Length) currentBlockSkinIndex = 0;
		// Resets the newly selected skin's item index, so it starts from its first item.
		BlockSkin.Reset();
	}

	public void Reset() {
		currentBlockSkinIndex = 0;
		// Resets every skin's item index, not only the current one.
		foreach(BlockSkinData data in blockSkinDatas) {
			data.Reset();
		}
	}
	
	public string ID {
		get { return creaturePrefab.GetComponent<Creature>().creatureName + "_" + blockSkinDatas[0].id; }
	}
}
