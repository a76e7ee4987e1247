using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// Drawn enchant3d.
	/// エンチャント枠を3Dのアイコン(rendEnchant)で表示します. The slot object itself stays active
	/// so its position can be read while it is empty; only the icon is switched. The icon takes
	/// the material of the owner's faction from factionMaterials when there is one.
	/// </summary>
	public class DrawnEnchant3D : DrawnEnchant
	{
		public Renderer rendEnchant;

		public Material[] factionMaterials;

		public override void ShowEnchant(bool isYou)
		{
			if (factionMaterials != null && factionType >= 0 && factionType < factionMaterials.Length)
			{
				rendEnchant.sharedMaterial = factionMaterials[factionType];
			}
			rendEnchant.enabled = true;
		}

		public override void RemoveEnchant()
		{
			rendEnchant.enabled = false;
		}
	}
}
