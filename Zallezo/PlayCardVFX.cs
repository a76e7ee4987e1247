/*
 * Turns off all three rarity effects, then starts the one matching the rarity and plays the gem
 * sound.
 */
using System;
using UnityEngine;

namespace Zallezo
{
	public class PlayCardVFX : MonoBehaviour
	{
		public PlayCardVFX.VFXs vfxs;

		public void Play(int rarity)
		{
			this.vfxs.common.SetActive(false);
			this.vfxs.rare.SetActive(false);
			this.vfxs.legend.SetActive(false);
			GameObject go;
			// A rarity of 1, 2 or 3 picks common, rare or legend; any other value falls back to
			// common.
			switch (rarity)
			{
			case 1:
				go = this.vfxs.common;
				break;
			case 2:
				go = this.vfxs.rare;
				break;
			case 3:
				go = this.vfxs.legend;
				break;
			default:
				go = this.vfxs.common;
				break;
			}
			PKFxFX component = go.GetComponent<PKFxFX>();
			go.SetActive(true);
			// Stopping before starting restarts an effect that is already running.
			component.StopEffect();
			component.StartEffect();
			MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLD01_ACT_Gem, SePlayType.Once);
		}

		[Serializable]
		public class VFXs
		{
			public GameObject common;

			public GameObject rare;

			public GameObject legend;
		}
	}
}
