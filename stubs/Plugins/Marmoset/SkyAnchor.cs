// Stand-in for Marmoset Skyshop's mset.SkyAnchor: keeps which sky a renderer is bound to.
using UnityEngine;

namespace mset
{
	public class SkyAnchor : MonoBehaviour
	{
		public enum AnchorBindType
		{
			TargetSky,
		}

		public AnchorBindType BindType;
		public Sky AnchorSky;
		public bool HasChanged;
	}
}
