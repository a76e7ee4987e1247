/*
 * Starts and stops groups of inspector-assigned particle systems for legendary and rare card
 * reveals, one public method per effect.
 */
using UnityEngine;

public class CommonCardReveal : MonoBehaviour 
{
	/// <summary>
	/// Each method calls Play or Stop directly on these fields, so every system it uses has to be
	/// assigned in the inspector.
	/// </summary>
	[SerializeField] public ParticleSystem	FX_Reveal_Legendary_Grow;
	[SerializeField] public ParticleSystem	FX_Reveal_Legendary_Spark;
	[SerializeField] public ParticleSystem	FX_Reveal_Legendary_Spark2;
	[SerializeField] public ParticleSystem	FX_FrameGlow_Legendary;
	[SerializeField] public ParticleSystem	FX_Rarity_Legendary;

	/// <summary>
	/// The rare group has four systems against the legendary five. The rare reveal pair drives only
	/// Grow and Spark2.
	/// </summary>
	[SerializeField] public ParticleSystem	FX_Reveal_Rare_Grow;
	[SerializeField] public ParticleSystem	FX_Reveal_Rare_Spark2;
	[SerializeField] public ParticleSystem	FX_FrameGlow_Rare;
	[SerializeField] public ParticleSystem	FX_Rarity_Rare;
    // Use this for initialization
    void Start () 
	{
    }
	
	/// <summary>
	/// Starts the three legendary reveal systems together. stop_FX_Reveal_Legendary_Cre stops the
	/// same three.
	/// </summary>
	public void play_FX_Reveal_Legendary_Cre(){
		FX_Reveal_Legendary_Grow.Play();
		FX_Reveal_Legendary_Spark.Play();
		FX_Reveal_Legendary_Spark2.Play();
	}

	public void stop_FX_Reveal_Legendary_Cre(){
		FX_Reveal_Legendary_Grow.Stop();
		FX_Reveal_Legendary_Spark.Stop();
		FX_Reveal_Legendary_Spark2.Stop();
	}

	public void play_FX_FrameGlow_Legendary_Cre(){
		FX_FrameGlow_Legendary.Play();
	}

	public void stop_FX_FrameGlow_Legendary_Cre(){
		FX_FrameGlow_Legendary.Stop();
	}

	public void play_FX_Rarity_Legendary(){
		FX_Rarity_Legendary.Play();
	}

	public void stop_FX_Rarity_Legendary(){
		FX_Rarity_Legendary.Stop();
	}

	/// <summary>
	/// Starts the two rare reveal systems. stop_FX_Reveal_Rare_Cre stops the same pair.
	/// </summary>
	public void play_FX_Reveal_Rare_Cre(){
		FX_Reveal_Rare_Grow.Play();
		FX_Reveal_Rare_Spark2.Play();
	}

	public void stop_FX_Reveal_Rare_Cre(){
		FX_Reveal_Rare_Grow.Stop();
		FX_Reveal_Rare_Spark2.Stop();
	}

	public void play_FX_FrameGlow_Rare_Cre(){
		FX_FrameGlow_Rare.Play();
	}

	public void stop_FX_FrameGlow_Rare_Cre(){
		FX_FrameGlow_Rare.Stop();
	}

	public void play_FX_Rarity_Rare(){
		FX_Rarity_Rare.Play();
	}

	public void stop_FX_Rarity_Rare(){
		FX_Rarity_Rare.Stop();
	}
}
