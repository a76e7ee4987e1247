/*
 * Runs a rendering stress scene built from creature models assigned in the inspector through
 * permList, together with toggleable post effects, shadows and an optional stream of randomly
 * chosen visual effects. Start launches two coroutines. The first waits for the shared shader
 * bundle, then initialises and loads every creature. The second checks every 0.1 seconds and,
 * while the VFX toggle is on, spawns an effect at a random creature. The settings panel in OnGUI
 * changes how many creatures are shown and flips each effect on or off.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Zallezo
{
public class PerformanceTestSceneWorker : SceneWorker
{
	/// <summary>
	/// Scene references grouped into one serializable object so they can be assigned together in
	/// the inspector.
	/// </summary>
	[Serializable]
	public class Widgets
	{
		public GameObject vfxArea;
		public Camera cam;
		public PerformanceChecker pfmChecker;
	}

	/// <summary>
	/// Ties a creature in the scene to the id passed to InitByMid during CoInit.
	/// </summary>
	[Serializable]
	public class PermanentPair
	{
		public int mid;
		public DrawnCreature3D cr;
	}

	public Widgets widgets = new Widgets();
	public List<PermanentPair> permList = new List<PermanentPair>();
	public FastBloom bloom;
	public GlobalFog fog;
	public DepthOfField34 dof;
	public new Light light;

	/// <summary>
	/// Number of permList entries kept active, held to the range 0–12 by IncStatue and DecStatue.
	/// </summary>
	int creatureNum = 12;
	bool settingVisible;
	/// <summary>
	/// Ids handed to LocalMasterManager.GetVfxInfo when a random effect is picked.
	/// </summary>
	int[] VfxIdList = new int[]{16, 17, 18, 19, 20, 21, 22, 23, 25, 26, 27, 28, 29};
	bool vfxEnabled;
	/// <summary>
	/// Mirrors the light's shadow state for the button label; ToggleShadow flips it only when light
	/// is assigned.
	/// </summary>
	bool shadowEnabled = true;

	void OnGUI()
	{
		if(SBtn("settings"))
		{
			settingVisible = !settingVisible;
		}

		if(settingVisible)
		{
			GUILayout.BeginHorizontal("box");
			if(SBtn("IncStatue"))
			{
				IncStatue();
			}
			if(SBtn("DecStatue"))
			{
				DecStatue();
			}
			GUILayout.EndHorizontal();

			if(SBtn("VFX", vfxEnabled))
			{
				ToggleVFX();
			}

			GUILayout.BeginHorizontal("box");
			if(SBtn("Bloom", bloom.enabled))
			{
				ToggleBloom();
			}
			if(SBtn("Fog", fog.enabled))
			{
				ToggleFog();
			}
			if(SBtn("DoF", dof.enabled))
			{
				ToggleDoF();
			}
			if(SBtn("Shadow", shadowEnabled))
			{
				ToggleShadow();
			}
			GUILayout.EndHorizontal();
		}
	}

	bool SBtn(string label)
	{
		// Buttons are sized from the screen with integer division, e.g. a 1920x1080 screen gives
		// 240 by 108 pixels.
		return GUILayout.Button(label, GUILayout.Width(Screen.width/8), GUILayout.Height (Screen.height/10));
	}

	bool SBtn(string label, bool enabled)
	{
		// The label carries the current state, e.g. "Bloom - ON".
		string append = enabled? " - ON" : " - OFF";
		return GUILayout.Button(label+append, GUILayout.Width(Screen.width/8), GUILayout.Height(Screen.height/10));
	}

	void IncStatue()
	{
		creatureNum++;

		if(creatureNum > 12)
		{
			creatureNum = 12;
		}

		SetActiveStatues();
	}

	void DecStatue()
	{
		creatureNum--;

		if(creatureNum < 0)
		{
			creatureNum = 0;
		}

		SetActiveStatues();
	}

	/// <summary>
	/// Activates the first creatureNum entries in list order and deactivates the rest: with
	/// creatureNum 5, indices 0–4 are shown and 5 onward hidden.
	/// </summary>
	void SetActiveStatues()
	{
		int i = 0;
		foreach(PermanentPair p in permList)
		{
			if(creatureNum > i)
			{
				p.cr.gameObject.SetActive(true);
			}
			else
			{
				p.cr.gameObject.SetActive(false);
			}
			i++;
		}
	}

	void ToggleVFX()
	{
		vfxEnabled = !vfxEnabled;
	}

	void ToggleBloom()
	{
		if(bloom == null) return;
		bloom.enabled = !bloom.enabled;
	}

	void ToggleFog()
	{
		if(fog == null) return;
		fog.enabled = !fog.enabled;
	}

	void ToggleDoF()
	{
		if(dof == null) return;
		dof.enabled = !dof.enabled;
	}

	void ToggleShadow()
	{
		if(light == null) return;

		// Switches between no shadows and hard shadows.
		if(shadowEnabled)
		{
			light.shadows = LightShadows.None;
			shadowEnabled = false;
		}
		else
		{
			light.shadows = LightShadows.Hard;
			shadowEnabled = true;
		}
	}

	public override void Awake ()
	{
		base.Awake ();
	}

	public override void Start ()
	{
		StartCoroutine(CoInit());
		StartCoroutine(CoAutoPlayVFX());
	}

	IEnumerator CoInit ()
	{
		// Creatures are initialised only after the shader bundle download has finished.
		yield return StartCoroutine(AssetsBundleObj.Instance.DownloadShader("common_shaders"));

		foreach(PermanentPair p in permList)
		{
			p.cr.InitByMid(p.mid);
			p.cr.LoadModel(false);
		}
	}

	IEnumerator CoAutoPlayVFX()
	{
		while(true)
		{
			if(vfxEnabled)
			{
				PlayRandomVFX();
			}

			// Waits 0.1 seconds between checks whether or not an effect was spawned, so with VFX
			// on up to ten effects start per second.
			yield return new WaitForSeconds(0.1f);
		}
	}

	void PlayRandomVFX()
	{
		// Random.Range with int arguments excludes the upper bound, so any index of VfxIdList can
		// be picked and none past its end.
		int vfxId = VfxIdList[UnityEngine.Random.Range(0,VfxIdList.Length)];
		DirectVfxInfo vfxInfo = LocalMasterManager.Instance.GetVfxInfo(vfxId);

		// Always loads from the appearance folder, whatever the effect's type.
		GameObject vfxPrefab = Resources.Load(string.Format("VFXs/{0}/{1}", "appearance", vfxInfo.fileName)) as GameObject;
		if(vfxPrefab != null)
		{
			GameObject vfx = Instantiate(vfxPrefab) as GameObject;
			// Parented under vfxArea so spawned effects gather under one scene object.
			vfx.transform.parent = widgets.vfxArea.transform;
			VFXController vfxCtl = vfx.GetComponent<VFXController>();

			if(vfxCtl == null)
			{
				Destroy(vfx);
				return;
			}

			DrawnCreature3D cr = GetRandomCreature();
			// Start and end positions are the same creature, so the effect plays in place.
			vfxCtl.fromPos = cr.gameObject.transform.position;
			vfxCtl.toPos = cr.gameObject.transform.position;
			vfxCtl.Play(0f);
		}
	}

	DrawnCreature3D GetRandomCreature()
	{
		// Chooses from the whole permList, including creatures that DecStatue has deactivated.
		int rnd = UnityEngine.Random.Range(0, permList.Count);
		return permList[rnd].cr;
	}

	public void ChangeSubScene(SSType name, float delay = 0f)
	{
		SubSceneManager.Instance.ChangeSubScene (name, delay);
	}

	void OnDestroy()
	{
		StopCoroutine("CoAutoPlayVFX");
	}
}
}
