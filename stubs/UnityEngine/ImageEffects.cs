// Stands in for the engine's standard-assets image effects (BloomOptimized and the legacy global DepthOfField34,
// FastBloom, GlobalFog): they keep their settings and change no picture.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class BloomOptimized : MonoBehaviour
	{
		public enum Resolution { Low = 0, High = 1 }
		public enum BlurType { Standard = 0, Sgx = 1 }

		public Resolution resolution = Resolution.Low;
		public int blurIterations = 1;
		public BlurType blurType = BlurType.Standard;
		public int calcInterval = 1;
	}
}

public class DepthOfField34 : MonoBehaviour { }
public class FastBloom : MonoBehaviour { }
public class GlobalFog : MonoBehaviour { }
