/*
 * Hosts a scene for triggering direction effects by hand between an actor and a list of targets. A
 * direction button looks up that id's effect list and plays each entry on every target, with start
 * times offset so the entries run one after another. The guard buttons spawn direction objects
 * that stay in persistentVFXList until DestroyPersistent removes them. Mirrage asks the actor for
 * a phantom made with phantomMat.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Zallezo
{
public class VFXTestSceneWorker : SceneWorker
{
	public GameObject actor;
	public DrawnPermanent actorPermanent;
	/// <summary>
	/// Every direction and guard effect is spawned once for each object in this list.
	/// </summary>
	public List<GameObject> targetList = new List<GameObject>();
	public VFXCamera vfxCam;
	public GameObject guardBaseDir;

	public Material phantomMat;

	/// <summary>
	/// Guard objects created by OnClickGuard; ReGuard acts on them and DestroyPersistent empties
	/// the list.
	/// </summary>
	public List<GameObject> persistentVFXList = new List<GameObject>();

	void OnGUI()
	{
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();

		// One button for each direction id from 1 to 18.
		for(int directId = 1; directId < 19; ++directId)
		{
			if(GUILayout.Button("Direct:"+directId, GUILayout.Width(80)))
			{
				OnClickDirectButton(directId);
			}
		}

		GUILayout.EndVertical();
		GUILayout.BeginVertical();

		if(GUILayout.Button("Guard", GUILayout.Width(80)))
		{
			OnClickGuard();
		}
		if(GUILayout.Button("ReGuard", GUILayout.Width(80)))
		{
			OnClickReGuard();
		}

		GUILayout.EndVertical();
		GUILayout.BeginVertical();
		
		if(GUILayout.Button("Mirrage", GUILayout.Width(80)))
		{
			OnClickMirrage();
		}

		GUILayout.EndHorizontal();
		GUILayout.EndHorizontal();

		if(GUILayout.Button("DestroyPersistent"))
		{
			OnClickDestroyPersistent();
		}
	}

	void OnClickDirectButton(int directId)
	{
		DirectInfo directInfo = LocalMasterManager.Instance.GetDirectInfo(directId);
		float nextDelayTime = 0;

		foreach(DirectVfxInfo vfx in directInfo.vfxList)
		{
			// Type 2 effects load from the appearance folder, and every other type loads from
			// trail.
			string parentPath = vfx.vfxType == 2? "appearance" : "trail";
			GameObject vfxPrefab = Resources.Load(string.Format("VFXs/{0}/{1}", parentPath, vfx.fileName)) as GameObject;

			if(vfxPrefab != null)
			{
				float duration = 0f;

				foreach(GameObject target in targetList)
				{
					GameObject prefabInstance = Instantiate(vfxPrefab) as GameObject;
					VFXController vfxController = prefabInstance.GetComponent<VFXController>();

					if(vfxController == null) // エラー処理無し
						continue;

					// Both ends sit 0.04 units below the target; for type 1 the start is then
					// moved to the actor, so the effect runs from actor to target.
					vfxController.fromPos = target.transform.position + new Vector3(0f, -0.04f, 0f);
					vfxController.toPos = target.transform.position + new Vector3(0f, -0.04f, 0f);

					if(vfx.vfxType == 1)
						vfxController.fromPos = actor.transform.position  + new Vector3(0f, -0.04f, 0f);
						
					// Every target's copy of an entry gets the same start delay, so all targets
					// play it together.
					vfxController.Play(nextDelayTime, vfxCam);

					// Only the last target's duration is kept; if no instance had a controller it
					// stays 0, and the next entry starts at the same time.
					duration = vfxController.duration;
				}

				// Delays accumulate: entries lasting 1.5 and 2 seconds start at 0 and 1.5, and
				// completion is logged after 3.5.
				nextDelayTime += duration;
			}
		}

		StartCoroutine(CoWaitComplete(nextDelayTime));
	}

	IEnumerator CoWaitComplete(float duration = 1f)
	{
		yield return new WaitForSeconds(duration);

		Debug.Log("Direct completed.");
	}

	void OnClickGuard()
	{
		foreach(GameObject target in targetList)
		{
			GameObject prefabInstance = Instantiate(guardBaseDir) as GameObject;
			DirectionObject directionObject = prefabInstance.GetComponent<DirectionObject>();

			// Each guard object is bound to the actor's DrawnPermanent as source and to the
			// target's DrawnPermanent.
			directionObject.Init(actor.GetComponent<DrawnPermanent>());
			directionObject.SetTarget(target.GetComponent<DrawnPermanent>());

			directionObject.Play();

			persistentVFXList.Add(prefabInstance);
		}
	}

	void OnClickReGuard()
	{
		foreach(GameObject directionObject in persistentVFXList)
		{
			GuardDirectionObject guardDirectionObject = directionObject.GetComponent<GuardDirectionObject>();

			// Objects without a GuardDirectionObject are skipped.
			if(guardDirectionObject == null)
				continue;

			guardDirectionObject.CrashChain();
		}
	}

	void OnClickMirrage()
	{
		DrawnPermanent phantom = actorPermanent.CreatePhantom(phantomMat);
	}

	void OnClickDestroyPersistent()
	{
		foreach(GameObject vfx in persistentVFXList)
		{
			Destroy(vfx);
		}

		// Cleared after destroying so ReGuard no longer iterates over destroyed objects.
		persistentVFXList.Clear();
	}
}
}
