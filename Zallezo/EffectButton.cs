using UnityEngine;

public class EffectButton : MonoBehaviour {
	public PKFxFX Fx;
	
	void OnGUI()
	{
		// Button sits 10 px above the bottom edge, only when Fx is set.
		if (Fx != null)
		{
			if (GUI.Button (new Rect (10, Screen.height - 30 - 10, 90 , 30), "Restart FX")) 
			{
				// Stop then start, so the button restarts it.
				Fx.StopEffect();
				Fx.StartEffect();
			}
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
