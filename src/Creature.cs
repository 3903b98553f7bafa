using UnityEngine;
using GaldaBex.MVC;

/// <summary>
/// A creature born on a ring. Its moods are states of its Animator; at Static quality the Animator
/// stops, which keeps many creatures cheap. Every creature follows the quality events
/// DoChangeCreatureQualityHigh and DoChangeCreatureQualityStatic.
/// </summary>
public class Creature : MonoBehaviour
{
	private const string DO_CHANGE_CREATURE_QUALITY_HIGH = "DoChangeCreatureQualityHigh";
	private const string DO_CHANGE_CREATURE_QUALITY_STATIC = "DoChangeCreatureQualityStatic";

	public string creatureName = string.Empty;

	private Animator[] animators;
	private Renderer[] renderers;
	private Material[][] ownMaterials;

	/// <summary>
	/// Scale given to newly born creatures; it shrinks as the stack grows.
	/// </summary>
	public static float Scale { get; set; } = 1f;

	public Block ParentBlock { get; set; }

	void Awake()
	{
		animators = GetComponentsInChildren<Animator>();
		renderers = GetComponentsInChildren<Renderer>();
		ownMaterials = new Material[renderers.Length][];
		for (int i = 0; i < renderers.Length; i++)
		{
			ownMaterials[i] = renderers[i].sharedMaterials;
		}

		CommandManager.AddEventListener(DO_CHANGE_CREATURE_QUALITY_HIGH, OnQualityHigh);
		CommandManager.AddEventListener(DO_CHANGE_CREATURE_QUALITY_STATIC, OnQualityStatic);
	}

	void OnDestroy()
	{
		CommandManager.RemoveEventListener(DO_CHANGE_CREATURE_QUALITY_HIGH, OnQualityHigh);
		CommandManager.RemoveEventListener(DO_CHANGE_CREATURE_QUALITY_STATIC, OnQualityStatic);
	}

	public void MakeStart()
	{
		Play("Start");
	}

	public void MakeHappy()
	{
		Play("Happy");
	}

	public void MakeSad()
	{
		Play("Sad");
	}

	public void MakeEnding()
	{
		Play("Ending");
	}

	public void SetQuality(CreatureQuality quality)
	{
		foreach (Animator animator in animators)
		{
			animator.enabled = quality == CreatureQuality.High;
		}
	}

	/// <summary>
	/// Puts back the creature's own materials, e.g. after the locked look of a theme not yet
	/// bought.
	/// </summary>
	public void ResetMaterial()
	{
		for (int i = 0; i < renderers.Length; i++)
		{
			renderers[i].sharedMaterials = ownMaterials[i];
		}
	}

	private void Play(string state)
	{
		foreach (Animator animator in animators)
		{
			animator.Play(state);
		}
	}

	private void OnQualityHigh(eDriven.Core.Events.Event evt)
	{
		SetQuality(CreatureQuality.High);
	}

	private void OnQualityStatic(eDriven.Core.Events.Event evt)
	{
		SetQuality(CreatureQuality.Static);
	}
}
