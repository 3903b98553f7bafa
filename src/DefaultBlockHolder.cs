using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The home screen's rings, one per theme with its creature on top: theme i stands at local
/// x = 2.5 i, and the holder slides so that theme index is in the middle at X = -2.5 index.
/// </summary>
public class DefaultBlockHolder : MonoBehaviour
{
	private const float INTERVAL = 2.5f;
	// How far the other themes' rings move aside when the rings spread around one.
	private const float SPREAD_DISTANCE = 10f;
	// Degrees per second a home ring turns.
	private const float ROTATION = 10f;

	public DataManager dataManager;

	private List<Block> blocks = new List<Block>();

	/// <summary>
	/// Builds a ring for every theme: the theme's skin and creature, or the locked skin and a dark
	/// creature with its lock icon while the theme is not available.
	/// </summary>
	public void CreateBlocks(ThemeData[] themeDatas)
	{
		DestroyBlocks();
		for (int i = 0; i < themeDatas.Length; i++)
		{
			ThemeData themeData = themeDatas[i];
			Block block = dataManager.blockSetDatas[0].GetInitialBlock();
			block.transform.parent = transform;
			block.transform.localPosition = new Vector3(i * INTERVAL, 0, 0);
			block.Rotation = ROTATION;
			block.ApplyBlockSkin(themeData.BlockSkin.GetBlockSkinItemByIndex(0));

			Creature creature = Instantiate(themeData.CreaturePrefab).GetComponent<Creature>();
			block.creature = creature;
			creature.transform.localPosition = block.DefaultCreatureLocation;
			Transform lockIcon = creature.transform.Find("LockIcon");
			if (themeData.isAvailable)
			{
				if (lockIcon != null)
				{
					Destroy(lockIcon.gameObject);
				}
				creature.MakeHappy();
			}
			else
			{
				Renderer[] lockIconRenderers = lockIcon != null ? lockIcon.GetComponentsInChildren<Renderer>() : new Renderer[0];
				foreach (Renderer renderer in creature.GetComponentsInChildren<Renderer>())
				{
					if (System.Array.IndexOf(lockIconRenderers, renderer) < 0)
					{
						renderer.material.color = Color.black;
					}
				}
			}
			blocks.Add(block);
		}
	}

	public float X
	{
		get { return transform.localPosition.x; }
		set
		{
			Vector3 position = transform.localPosition;
			transform.localPosition = new Vector3(value, position.y, position.z);
		}
	}

	/// <summary>
	/// The theme whose ring is nearest the middle.
	/// </summary>
	public int CurrentIndex
	{
		get
		{
			int index = (int)System.Math.Round(-X / INTERVAL);
			return System.Math.Max(0, System.Math.Min(blocks.Count - 1, index));
		}
	}

	public int Length
	{
		get { return blocks.Count; }
	}

	public Block CurrentBlock
	{
		get { return blocks.Count > 0 ? blocks[CurrentIndex] : null; }
	}

	public void MoveToImmediately(int index)
	{
		X = -index * INTERVAL;
	}

	/// <summary>
	/// Moves the other rings aside from the middle one.
	/// </summary>
	public void SpreadBlocks(float duration)
	{
		SpreadBlockByIndex(CurrentIndex, duration);
	}

	/// <summary>
	/// Keeps the ring of the given theme in its place and moves the rings before it to the left and
	/// those after it to the right, out of sight.
	/// </summary>
	public void SpreadBlockByIndex(int index, float duration)
	{
		for (int i = 0; i < blocks.Count; i++)
		{
			float x = i * INTERVAL;
			if (i < index)
			{
				x -= SPREAD_DISTANCE;
			}
			else if (i > index)
			{
				x += SPREAD_DISTANCE;
			}
			MoveBlockX(blocks[i], x, duration);
		}
	}

	/// <summary>
	/// Brings every ring back to its place, 2.5 apart.
	/// </summary>
	public void GatherBlocks(float duration)
	{
		for (int i = 0; i < blocks.Count; i++)
		{
			MoveBlockX(blocks[i], i * INTERVAL, duration);
		}
	}

	public void DestroyBlocks()
	{
		foreach (Block block in blocks)
		{
			DOTween.Kill(block.transform);
			Destroy(block.gameObject);
		}
		blocks.Clear();
	}

	private void MoveBlockX(Block block, float x, float duration)
	{
		DOTween.Kill(block.transform);
		if (duration > 0)
		{
			block.transform.DOLocalMoveX(x, duration).SetEase(Ease.InOutSine);
		}
		else
		{
			Vector3 position = block.transform.localPosition;
			block.transform.localPosition = new Vector3(x, position.y, position.z);
		}
	}
}
