/*
 * Provides a scene with on-screen buttons for exercising the shop animation controller and
 * LightManager's brightness and point-up calls by hand. Each button forwards to a single call on
 * shopCtrl or LightManager, and nothing here tracks the resulting state.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zallezo
{
public class ShopTestSceneWorker : SceneWorker
{
	public ShopAnimationController shopCtrl;
	/// <summary>
	/// Cached from TweenManager3D.Instance in Start, after base.Start has run.
	/// </summary>
	AnimationCurve defEase;

	/// <summary>
	/// Objects passed to LightManager.AddPointUpObject by the set point up button.
	/// </summary>
	public List<GameObject> pointUpGOList = new List<GameObject>();

	public override void Start()
	{
		base.Start();
		defEase = TweenManager3D.Instance.InOut1;
	}

	void OnGUI()
	{
		// The five shop buttons form one boxed column; the remaining buttons follow below it,
		// outside the box.
		GUILayout.BeginVertical("box");
		if(GUILayout.Button("Open", GUILayout.Width(100), GUILayout.Height (30)))
		{
			shopCtrl.PlayOpen();
		}
		if(GUILayout.Button("Select", GUILayout.Width(100), GUILayout.Height (30)))
		{
			shopCtrl.PlaySelect();
		}
		if(GUILayout.Button("Select_YES", GUILayout.Width(100), GUILayout.Height (30)))
		{
			shopCtrl.PlaySelectYes();
		}
		if(GUILayout.Button("Select_No", GUILayout.Width(100), GUILayout.Height (30)))
		{
			shopCtrl.PlaySelectNo();
		}
		if(GUILayout.Button("Close", GUILayout.Width(100), GUILayout.Height (30)))
		{
			shopCtrl.PlayClose();
		}
		GUILayout.EndVertical();

		if(GUILayout.Button("Order", GUILayout.Width(100), GUILayout.Height (30)))
		{
		}

		if(GUILayout.Button("light up", GUILayout.Width(100), GUILayout.Height (30)))
		{
			LightUpTest();
		}

		if(GUILayout.Button("light down", GUILayout.Width(100), GUILayout.Height (30)))
		{
			LightDownTest();
		}

		if(GUILayout.Button("set point up", GUILayout.Width(100), GUILayout.Height (30)))
		{
			SetPointUpTest();
		}

		if(GUILayout.Button("remove point up", GUILayout.Width(100), GUILayout.Height (30)))
		{
			RemovePointUpTest();
		}
	}

	void LightUpTest()
	{
		// Passes 1 where LightDownTest passes 0.1, with the same 0.5 second argument.
		LightManager.ChangeMainBrightness(1f, 0.5f);
	}

	void LightDownTest()
	{
		LightManager.ChangeMainBrightness(0.1f, 0.5f);
	}

	void SetPointUpTest()
	{
		// Clears before adding, so a repeat press starts from an empty set rather than adding onto
		// the previous one.
		LightManager.RemoveAllPointUpObjects();

		foreach(GameObject go in pointUpGOList)
		{
			LightManager.AddPointUpObject(go);
		}
	}

	void RemovePointUpTest()
	{
		LightManager.RemoveAllPointUpObjects();
	}
}
}
