// Stand-in for Marmoset Skyshop's mset.Sky: an image-based light whose camera exposure is kept
// (nothing is lit).
using UnityEngine;

namespace mset
{
	public class Sky : MonoBehaviour
	{
		public float CamExposure = 1f;
	}
}
