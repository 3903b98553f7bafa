using UnityEngine;

/// <summary>
/// Emits the particle system on its object: in bursts, and steadily at RateOverTime particles a
/// second.
/// </summary>
public class ParticleEffector : MonoBehaviour
{
	// Gravity modifier of the emitted particles: negative values make them rise.
	public float gravity;

	private ParticleSystem particle;
	private Renderer particleRenderer;
	private float rateOverTime;
	private float pendingParticles;

	void Awake()
	{
		particle = GetComponent<ParticleSystem>();
		particleRenderer = GetComponent<Renderer>();
	}

	void Update()
	{
		if (rateOverTime <= 0)
		{
			return;
		}
		pendingParticles += rateOverTime * Time.deltaTime;
		int count = (int)pendingParticles;
		if (count > 0)
		{
			pendingParticles -= count;
			particle.Emit(count);
		}
	}

	public void Burst(int count)
	{
		particle.Emit(count);
	}

	public Material material
	{
		set { particleRenderer.sharedMaterial = value; }
	}

	public float RateOverTime
	{
		set
		{
			rateOverTime = value;
			pendingParticles = 0;
		}
	}

	public float Gravity
	{
		set { gravity = value; }
	}
}
