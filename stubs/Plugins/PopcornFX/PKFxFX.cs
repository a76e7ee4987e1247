// Stand-in for PopcornFX's PKFxFX: an effect component that keeps whether it is playing (no
// particles are drawn).
using UnityEngine;

public class PKFxFX : MonoBehaviour
{
	bool playing;

	public void StartEffect()
	{
		playing = true;
	}

	public void StopEffect()
	{
		playing = false;
	}
}
