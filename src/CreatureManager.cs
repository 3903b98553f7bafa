using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the creatures born in a round, oldest first: dynamic ones (animated) and static ones
/// (turned static to save work). Old creatures are destroyed to stay within the quality limits.
/// </summary>
public class CreatureManager : MonoBehaviour
{
	public GameController gameController;

	private List<Creature> dynamicCreatures = new List<Creature>();
	private List<Creature> staticCreatures = new List<Creature>();

	public int CreatureCount
	{
		get { return DynamicCreatureCount + staticCreatures.Count; }
	}

	public int DynamicCreatureCount
	{
		get { return dynamicCreatures.Count; }
	}

	/// <summary>
	/// A new creature of the current theme, counted as dynamic; the caller places it.
	/// </summary>
	public Creature GenerateDynamicCreature()
	{
		Creature creature = Instantiate(gameController.CurrentTheme.CreaturePrefab).GetComponent<Creature>();
		creature.SetQuality(CreatureQuality.High);
		dynamicCreatures.Add(creature);
		return creature;
	}

	/// <summary>
	/// Turns the oldest dynamic creature static.
	/// </summary>
	public void MakeStaticCreature()
	{
		if (dynamicCreatures.Count == 0)
		{
			return;
		}
		Creature creature = dynamicCreatures[0];
		dynamicCreatures.RemoveAt(0);
		creature.SetQuality(CreatureQuality.Static);
		staticCreatures.Add(creature);
	}

	/// <summary>
	/// Destroys the oldest static creature, or the oldest dynamic one when none is static, so the
	/// count always drops.
	/// </summary>
	public void DestroyStaticCreature()
	{
		List<Creature> creatures = staticCreatures.Count > 0 ? staticCreatures : dynamicCreatures;
		if (creatures.Count == 0)
		{
			return;
		}
		Creature creature = creatures[0];
		creatures.RemoveAt(0);
		Destroy(creature.gameObject);
	}

	/// <summary>
	/// The sad creature waiting on a ring goes when a happy one is born there. It is destroyed at
	/// the end of the frame, so its position can still be read until then.
	/// </summary>
	public void DestroySadCreature(Creature creature)
	{
		if (creature != null)
		{
			Destroy(creature.gameObject);
		}
	}

	/// <summary>
	/// Forgets the round's creatures; the round's reset destroys them.
	/// </summary>
	public void Reset()
	{
		dynamicCreatures.Clear();
		staticCreatures.Clear();
	}
}
