using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The rings of a round, in the order they are made. The cursor marks the current ring, the one
/// that falls carrying the stack; the ring after it is the next ring, which receives it, and the
/// rings after that wait below. A ring at place i from the cursor takes block format i.
/// </summary>
public class BlockHolder : MonoBehaviour
{
	// The fewest rings kept from the cursor on: the result screen drops rings 1 to 4.
	private const int MINIMUM_QUEUED_BLOCKS = 5;

	public DataManager dataManager;
	public DefaultBlockHolder defaultBlockHolder;

	private List<Block> blocks = new List<Block>();
	private int cursor;

	public Block CurrentBlock
	{
		get { return GetBlockRelatively(0); }
	}

	public Block NextBlock
	{
		get { return GetBlockRelatively(1); }
	}

	/// <summary>
	/// Gap between the current ring's bottom and the next ring's top; below zero once the current
	/// ring has passed the next one.
	/// </summary>
	public float DistanceBetweenBlocks
	{
		get
		{
			if (CurrentBlock == null || NextBlock == null)
			{
				return 0;
			}
			return CurrentBlock.BottomPosition - NextBlock.TopPosition;
		}
	}

	/// <summary>
	/// The ring at the given place from the current one, or null where there is none.
	/// </summary>
	public Block GetBlockRelatively(int offset)
	{
		return GetBlock(cursor + offset);
	}

	/// <summary>
	/// The round's ring by the order it was made in; 0 is the first ring, which carries the theme's
	/// creature.
	/// </summary>
	public Block GetBlock(int index)
	{
		if (index < 0 || index >= blocks.Count)
		{
			return null;
		}
		return blocks[index];
	}

	/// <summary>
	/// Starts a round: the first ring, with the theme's creature, where the chosen home ring
	/// stands, and the rings waiting below it.
	/// </summary>
	public void CreateInitialBlocks(ThemeData themeData)
	{
		Reset();
		dataManager.ResetBlockSetData();
		dataManager.currentBlockSetIndex = -1;
		dataManager.MoveNextBlockSetData();

		Block block = dataManager.GetInitialBlock();
		// The set's block 0 is this first ring, so the rings below start at block 1.
		dataManager.currentBlockIndex = 1;
		Setup(block, 0);
		block.ApplyBlockSkin(themeData.BlockSkin.CurrentBlockSkinItem);
		AddCreature(block, themeData.CreaturePrefab);

		Block homeBlock = defaultBlockHolder.CurrentBlock;
		if (homeBlock != null)
		{
			block.transform.position = homeBlock.transform.position;
			homeBlock.gameObject.SetActive(false);
		}
		blocks.Add(block);

		int count = System.Math.Max(MINIMUM_QUEUED_BLOCKS, dataManager.blockFormatData.blockFormats.Length);
		for (int i = 1; i < count; i++)
		{
			CreateNextBlock(themeData);
		}
	}

	/// <summary>
	/// Adds a ring at the bottom of the queue, with the theme's next skin, the next movement of the
	/// game-play data and a sad creature waiting on it.
	/// </summary>
	public void CreateNextBlock(ThemeData themeData)
	{
		Block block = dataManager.GetBlock();
		Setup(block, blocks.Count - cursor);
		block.ApplyBlockSkin(themeData.BlockSkin.GetNextBlockSkinItem());
		AddCreature(block, themeData.CreatureSadPrefab);
		blocks.Add(block);
	}

	/// <summary>
	/// Makes the next ring the current one and moves every ring to its new place: the current ring
	/// to local y currentY, the others to their block formats.
	/// </summary>
	public void MoveToNext(float duration, float currentY)
	{
		cursor++;
		for (int place = 0; cursor + place < blocks.Count; place++)
		{
			Block block = blocks[cursor + place];
			BlockFormat blockFormat = GetBlockFormat(place);
			block.RotationRatio = blockFormat.rotationRatio;
			block.transform.DOLocalMoveY(place == 0 ? currentY : blockFormat.location, duration).SetEase(Ease.InOutSine);
			block.transform.DOScale(blockFormat.ScaleVector, duration).SetEase(Ease.InOutSine);
			if (place > 0)
			{
				DOTween.To(() => block.Brightness, x => block.Brightness = x, blockFormat.brightness, duration).SetTarget(block);
			}
		}
	}

	/// <summary>
	/// Makes the next ring the current one, leaving every ring where it is.
	/// </summary>
	public void AddCursor()
	{
		cursor++;
	}

	public void CreateHomeBlocks(ThemeData[] themeDatas)
	{
		defaultBlockHolder.CreateBlocks(themeDatas);
	}

	/// <summary>
	/// Removes the round's rings; there is no current ring until the next round starts.
	/// </summary>
	public void Reset()
	{
		foreach (Block block in blocks)
		{
			if (block != null)
			{
				DOTween.Kill(block);
				block.Deactivate();
				Destroy(block.gameObject);
			}
		}
		blocks.Clear();
		cursor = 0;
	}

	private void Setup(Block block, int place)
	{
		block.transform.parent = transform;
		block.ApplyBlockFormat(GetBlockFormat(place));
		GamePlayData gamePlayData = dataManager.gamePlayData;
		if (gamePlayData.blockMovements.Length > 0)
		{
			block.blockMovement = gamePlayData.GetNextBlockMovement();
		}
		block.rotationOdd = Random.Range(0, 2) == 0;
	}

	// A new creature at the current creature scale in the block's space (smaller on the smaller rings below),
	// standing on the block.
	private void AddCreature(Block block, GameObject creaturePrefab)
	{
		Creature creature = Instantiate(creaturePrefab).GetComponent<Creature>();
		block.creature = creature;
		creature.transform.localScale = Vector3.one * Creature.Scale;
		creature.transform.localPosition = block.DefaultCreatureLocation;
	}

	// Places past the last block format take the last one.
	private BlockFormat GetBlockFormat(int place)
	{
		BlockFormat[] blockFormats = dataManager.blockFormatData.blockFormats;
		return blockFormats[System.Math.Min(place, blockFormats.Length - 1)];
	}
}
