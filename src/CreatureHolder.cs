using DG.Tweening;
using UnityEngine;

/// <summary>
/// Carries the round's happy creatures on top of the ring that holds the stack.
/// </summary>
public class CreatureHolder : MonoBehaviour
{
	/// <summary>
	/// Moves the holder onto the block's top (its origin) and makes it ride along with the block.
	/// </summary>
	public Block Target
	{
		set
		{
			transform.parent = value.transform;
			transform.localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// Takes the creature in where it stands.
	/// </summary>
	public void AddCreature(Creature creature)
	{
		creature.transform.parent = transform;
	}

	/// <summary>
	/// Leaves the round's block and goes back to its start pose.
	/// </summary>
	public void Reset()
	{
		DOTween.Kill(transform);
		transform.parent = null;
		transform.localPosition = Vector3.zero;
		transform.localEulerAngles = Vector3.zero;
		transform.localScale = Vector3.one;
	}
}
