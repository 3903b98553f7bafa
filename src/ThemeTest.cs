/*
 * Preview tool for block sets, blocks and themes that shows one spinning block with a creature on
 * it. Wrap-around buttons step through the three lists. Each step destroys the current block and
 * builds a new one through CreateBlock from the current set, block index and theme. A theme change
 * also re-skins the camera and background and advances to the next block.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ThemeTest : MonoBehaviour {
    public DataManager dataManager;
    public BackGround backGround;
    public SnapFitCamera snapFitCamera;

    private int blockSetIndex;
    private int blockIndex;
    private int themeIndex;

    private Block block;
    private BlockSetData blockSetData;

    void Start () {
        blockSetData = dataManager.blockSetDatas[0];
        blockSetData.Reset();

        // Marks every theme available for this preview, before the first block takes its skin.
        foreach(ThemeData themeData in dataManager.themeDatas)
        {
            themeData.isAvailable = true;
        }
        // themeIndex starts at 0 here, and its skin is reset before CreateBlock draws the first
        // skin item.
        dataManager.themeDatas[themeIndex].BlockSkin.Reset();

        CreateBlock();
        backGround.ApplyTheme(dataManager.themeDatas[themeIndex]);
    }

    private void OnGUI()
    {
        GUI.contentColor = Color.grey;
        GUILayout.Label(string.Format("Current BlockSet : {0} / {1}", blockSetIndex, dataManager.blockSetDatas.Length - 1));
        GUI.contentColor = Color.white;
        if (GUILayout.Button("Prev BlockSet")) PrevBlockSet();
        if (GUILayout.Button("Next BlockSet")) NextBlockSet();

        GUI.contentColor = Color.grey;
        GUILayout.Label(string.Format("Current Block : {0} / {1}", blockIndex, blockSetData.Count - 1));
        GUI.contentColor = Color.white;
        if (GUILayout.Button("Prev Block")) PrevBlock();
        if (GUILayout.Button("Next Block")) NextBlock();

        GUI.contentColor = Color.grey;
        GUILayout.Label(string.Format("Current Theme : {0} / {1}", themeIndex, dataManager.themeDatas.Length - 1));
        GUI.contentColor = Color.white;
        if (GUILayout.Button("Prev Theme")) PrevTheme();
        if (GUILayout.Button("Next Theme")) NextTheme();
    }

    private void FixedUpdate()
    {
        // The block is null before the first CreateBlock. The spin is 1 degree about Y per fixed
        // step.
        if (block == null) return;
        block.transform.Rotate(new Vector3(0, 1, 0));
    }

    public void PrevBlockSet()
    {
        // Start creates the first block, so a block exists whenever these buttons are used.
        Destroy(block.gameObject);

        blockSetIndex--;
        // The block index resets so the new set starts at its first block, whatever size the old
        // set had.
        blockIndex = 0;

        // Wraps backwards: with 4 block sets, going back from 0 gives -1 and then 3.
        if (blockSetIndex == -1) blockSetIndex = dataManager.blockSetDatas.Length - 1;

        blockSetData = dataManager.blockSetDatas[blockSetIndex];
        blockSetData.Reset();

        CreateBlock();
    }

    public void NextBlockSet()
    {
        Destroy(block.gameObject);

        blockSetIndex++;
        blockIndex = 0;

        if (blockSetIndex == dataManager.blockSetDatas.Length)
        {
            blockSetIndex = 0;
        }
        
        blockSetData = dataManager.blockSetDatas[blockSetIndex];
        blockSetData.Reset();

        CreateBlock();
    }

    public void PrevBlock()
    {
        Destroy(block.gameObject);

        blockIndex--;

        if (blockIndex == -1)
        {
            // With Count 5, stepping back from 0 wraps to 4.
            blockIndex = blockSetData.Count - 1;
        }

        CreateBlock();
    }

    public void NextBlock()
    {
        Destroy(block.gameObject);

        blockIndex++;

        if (blockIndex == blockSetData.Count)
        {
            blockIndex = 0;
        }

        CreateBlock();
    }
    
    public void CreateBlock()
    {
        // GetBlock supplies the block for the current index, and the creature, skin, guide alpha
        // and position are then applied to it.
        block = blockSetData.GetBlock(blockIndex);

        CreateCreature(block, dataManager.themeDatas[themeIndex].CreaturePrefab);
        // Each CreateBlock call takes the next item from the current theme's BlockSkin.
        block.ApplyBlockSkin(dataManager.themeDatas[themeIndex].BlockSkin.GetNextBlockSkinItem());

        block.FitGuideAlpha = 1;
        block.transform.position = new Vector3(0, -1.5f, -1);
    }

    public void CreateCreature(Block block, GameObject creaturePrefab)
    {
        Creature creature = Instantiate(creaturePrefab).GetComponent<Creature>();
        // Parented to the block so the creature follows its spin. DefaultCreatureLocation is set
        // as a local position after parenting.
        creature.transform.parent = block.transform;
        creature.ParentBlock = block;
        creature.transform.localPosition = block.DefaultCreatureLocation;
    }

    public void PrevTheme()
    {
        // Wraps like the block-set buttons: going back from 0 moves to the last theme.
        themeIndex--; if (themeIndex == -1) themeIndex = dataManager.themeDatas.Length - 1;
        dataManager.themeDatas[themeIndex].BlockSkin.Reset();
        snapFitCamera.ApplyTheme(dataManager.themeDatas[themeIndex]);
        backGround.ApplyTheme(dataManager.themeDatas[themeIndex]);
        // NextBlock rebuilds the block under the new theme, so a theme change also moves to the
        // next block in the set.
        NextBlock();
    }

    public void NextTheme()
    {
        themeIndex++; if (themeIndex == dataManager.themeDatas.Length) themeIndex = 0;
        dataManager.themeDatas[themeIndex].BlockSkin.Reset();
        snapFitCamera.ApplyTheme(dataManager.themeDatas[themeIndex]);
        backGround.ApplyTheme(dataManager.themeDatas[themeIndex]);
        NextBlock();
    }
}
