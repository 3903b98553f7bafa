using UnityEngine;

[System.Serializable]
public class BlockSetData : ScriptableObject {
	public GameObject initialBlockPrefab;
	
	public GameObject[] blockSetPrefabs;
	int index;
	
	public BlockSetData() {
		
	}
	
	/// <summary>
	/// Start is a MonoBehaviour message and is not called on a ScriptableObject; Reset sets the
	/// index.
	/// </summary>
	void Start () {
		index = 0;
	}
	
	public void Reset() {
		index = 0;
	}
	
	public Block GetInitialBlock() {
		GameObject go = GameObject.Instantiate(initialBlockPrefab) as GameObject;
		return go.GetComponent<Block>();
	}
	
	public Block GetBlock(int targetIndex) {
		GameObject go = GameObject.Instantiate(blockSetPrefabs[targetIndex]) as GameObject;
		return go.GetComponent<Block>();
	}
	
	/// <summary>
	/// Hands out prefabs in order; after the last it wraps to index 1, so the first prefab is used
	/// only once per reset (a set of one prefab wraps to it).
	/// </summary>
	public Block GetNextBlock() {
		GameObject go = GameObject.Instantiate(blockSetPrefabs[index]) as GameObject;
		index++;
		// An empty array throws on the first instantiate before this check.
		if(index==blockSetPrefabs.Length) index = blockSetPrefabs.Length > 1 ? 1 : 0;
		return go.GetComponent<Block>();
	}
	
	public int Index {
		get { return index; }
	}
	
	public int Count {
		get { return blockSetPrefabs.Length; }
	}
}
