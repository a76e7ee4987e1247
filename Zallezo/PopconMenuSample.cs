/*
 * Draws a fixed on-screen menu that loads sample scenes by name: a Menu button below and a top row
 * of seven 100-pixel-wide buttons.
 */
using UnityEngine;

public class PopconMenuSample : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI()
	{
		if (GUI.Button (new Rect (0, 100, 100, 60), "Menu"))
			Application.LoadLevel("Main");

		if (GUI.Button (new Rect (0, 0, 100, 60), "Logo"))
			Application.LoadLevel("Sample_Menu");
		
		// Each button's x is its slot times 100; for example, slot 3 starts at x = 300, so the row
		// spans 0 to 700 pixels.
		if (GUI.Button (new Rect (1* 100, 0, 100, 60), "Electric"))
			Application.LoadLevel("Sample_ElectricOrb");
		
		if (GUI.Button (new Rect (2* 100, 0, 100, 60), "Explosion"))
			Application.LoadLevel("Sample_Explosion");
		
		if (GUI.Button (new Rect (3 * 100, 0, 100, 60), "Flame"))
			Application.LoadLevel("Sample_FlameThrower");
			
		if (GUI.Button (new Rect (4* 100, 0, 100, 60), "Lighting"))
			Application.LoadLevel("Sample_Lightning");
			
		if (GUI.Button (new Rect (5*100, 0, 100, 60), "Teleporter"))
			Application.LoadLevel("Sample_Teleporter");
			
		if (GUI.Button (new Rect (6*100, 0, 100, 60), "TorchFire"))
			Application.LoadLevel("Sample_TorchFire");
	}
}
