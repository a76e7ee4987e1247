/*
 * Names five materials of the base pack by index 0–4, so the pack's material order must match
 * these properties.
 */
using UnityEngine;

namespace Zallezo
{
public class BattleMaterialPack : MaterialPack
{
	public Material mat_selectable
	{
		get
		{
			return GetMaterial(0);
		}
	}

	public Material mat_selected
	{
		get
		{
			return GetMaterial(1);
		}
	}

	public Material mat_actor
	{
		get
		{
			return GetMaterial(2);
		}
	}

	public Material mat_guardSelectable
	{
		get
		{
			return GetMaterial(3);
		}
	}

	public Material mat_bleach
	{
		get
		{
			return GetMaterial(4);
		}
	}
}
}
