/*
 * Exposes public methods that start and stop six particle effects on child objects, three for
 * legendary and three for rare creatures. Start finds each child by exact name once and caches its
 * GameObject. Every play or stop method then fetches that child's ParticleSystem and calls Play or
 * Stop on it.
 */
using UnityEngine;

public class GemBody_Cre_RevSample_1_test : MonoBehaviour {

	private GameObject FX_Reveal_Legendary_Cre;
	private GameObject FX_FrameGlow_Legendary_Cre;
	private GameObject FX_Rarity_Legendary;
	
	private GameObject FX_Reveal_Rare_Cre;
	private GameObject FX_FrameGlow_Rare_Cre;
	private GameObject FX_Rarity_Rare;




	/// <summary>
	/// Must run before any play_ or stop_ call, or the cached fields are still null. A missing
	/// child makes FindChild return null, so the .gameObject access throws and the fields after it
	/// stay unset.
	/// </summary>
	void Start () {
		FX_Reveal_Legendary_Cre = gameObject.transform.FindChild("FX_Reveal_Legendary_Cre").gameObject;
		FX_FrameGlow_Legendary_Cre = gameObject.transform.FindChild("FX_FrameGlow_Legendary_Cre").gameObject;
		FX_Rarity_Legendary = gameObject.transform.FindChild("FX_Rarity_Legendary").gameObject;
		FX_Reveal_Rare_Cre = gameObject.transform.FindChild("FX_Reveal_Rare_Cre").gameObject;
		FX_FrameGlow_Rare_Cre = gameObject.transform.FindChild("FX_FrameGlow_Rare_Cre").gameObject;
		FX_Rarity_Rare = gameObject.transform.FindChild("FX_Rarity_Rare").gameObject;
	}


	public void play_FX_Reveal_Legendary_Cre(){
		// The component is looked up on every call; a child without a ParticleSystem throws here.
		FX_Reveal_Legendary_Cre.GetComponent<ParticleSystem>().Play();
	}

	public void stop_FX_Reveal_Legendary_Cre(){
		FX_Reveal_Legendary_Cre.GetComponent<ParticleSystem>().Stop();
	}


	public void play_FX_FrameGlow_Legendary_Cre(){
		FX_FrameGlow_Legendary_Cre.GetComponent<ParticleSystem>().Play();
	}

	public void stop_FX_FrameGlow_Legendary_Cre(){
		FX_FrameGlow_Legendary_Cre.GetComponent<ParticleSystem>().Stop();
	}


	public void play_FX_Rarity_Legendary(){
		FX_Rarity_Legendary.GetComponent<ParticleSystem>().Play();
	}

	public void stop_FX_Rarity_Legendary(){
		FX_Rarity_Legendary.GetComponent<ParticleSystem>().Stop();
	}


	public void play_FX_Reveal_Rare_Cre(){
		FX_Reveal_Rare_Cre.GetComponent<ParticleSystem>().Play();
	}

	public void stop_FX_Reveal_Rare_Cre(){
		FX_Reveal_Rare_Cre.GetComponent<ParticleSystem>().Stop();
	}


	public void play_FX_FrameGlow_Rare_Cre(){
		FX_FrameGlow_Rare_Cre.GetComponent<ParticleSystem>().Play();
	}

	public void stop_FX_FrameGlow_Rare_Cre(){
		FX_FrameGlow_Rare_Cre.GetComponent<ParticleSystem>().Stop();
	}


	public void play_FX_Rarity_Rare(){
		FX_Rarity_Rare.GetComponent<ParticleSystem>().Play();
	}

	public void stop_FX_Rarity_Rare(){
		FX_Rarity_Rare.GetComponent<ParticleSystem>().Stop();
	}
}
