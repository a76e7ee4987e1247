using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// The card-wide assets every card and pedestal shares, loaded from Resources:
	///   Prefab/Gem/&lt;spellType&gt;/DrawnCard3D   card gem of a spell type (CardInstance)
	///   Prefab/Gem/&lt;spellType&gt;/GemBody       gem body of a spell type (CardBodyInstance)
	///   Prefab/GemEffect/{create,delete,crumble}/VFXController   gem effects
	///   Material/Rarity/&lt;rarity&gt;              rarity material
	///   Texture/GemNum/&lt;digit&gt;, Texture/GemNum/cre_&lt;digit&gt;   gem digits (creature stats use cre_)
	///   Texture/PedestalNum/&lt;digit&gt;          pedestal digits
	/// </summary>
	public class CommonAssets
	{
		public static GameObject createGemEff { get { return Resources.Load("Prefab/GemEffect/create/VFXController", typeof(GameObject)) as GameObject; } }
		public static GameObject delGemEff { get { return Resources.Load("Prefab/GemEffect/delete/VFXController", typeof(GameObject)) as GameObject; } }
		public static GameObject crumbleGemEff { get { return Resources.Load("Prefab/GemEffect/crumble/VFXController", typeof(GameObject)) as GameObject; } }

		/// <summary>
		/// A new card gem for the spell type.
		/// </summary>
		public static GameObject CardInstance(int spellType)
		{
			return Object.Instantiate(Resources.Load("Prefab/Gem/" + spellType + "/DrawnCard3D", typeof(GameObject))) as GameObject;
		}

		/// <summary>
		/// A new gem body for the spell type.
		/// </summary>
		public static GameObject CardBodyInstance(int spellType)
		{
			return Object.Instantiate(Resources.Load("Prefab/Gem/" + spellType + "/GemBody", typeof(GameObject))) as GameObject;
		}

		public static Material RarityMat(int rarity)
		{
			return Resources.Load("Material/Rarity/" + rarity, typeof(Material)) as Material;
		}

		public static Texture JemNum(int num, bool isCre = false)
		{
			return Resources.Load("Texture/GemNum/" + (isCre ? "cre_" : "") + num, typeof(Texture2D)) as Texture;
		}

		public static Texture PedestalNum(int num)
		{
			return Resources.Load("Texture/PedestalNum/" + num, typeof(Texture2D)) as Texture;
		}
	}
}
