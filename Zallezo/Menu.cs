/*
 * Draws a row of buttons that load scenes by build index 0 to 3, hiding the button for the scene
 * already loaded.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	
	void OnGUI()
	{
		// Each button keeps its fixed slot, so the current scene leaves a gap in the row.
		if(Application.loadedLevel != 1)
		{
			if (GUI.Button (new Rect (0, 0, 200, 80), "Blasts")) 
				Application.LoadLevel(1);
		}
		if(Application.loadedLevel != 2)
		{
			if (GUI.Button (new Rect (200, 0, 200 ,80), "F-Thrower")) 
				Application.LoadLevel(2);
		}
		if(Application.loadedLevel != 3)
		{
			if (GUI.Button (new Rect (400, 0, 200 ,80 ), "Lightning"))
				Application.LoadLevel(3);
		}
		if(Application.loadedLevel != 0)
		{
			if (GUI.Button (new Rect (600, 0, 200 ,80 ), "Logo"))
				Application.LoadLevel(0);
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
