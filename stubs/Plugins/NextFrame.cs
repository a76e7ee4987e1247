// Not a stand-in for any package: a helper the plug-in stand-ins share to call the project back
// on the next frame of the engine stand-in, as the real plug-ins answer from their own threads or
// native side. A hidden object (made on first use, kept across scene loads) runs the calls.
using System;
using System.Collections.Generic;
using UnityEngine;

static class NextFrame
{
	static List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();
	static NextFrameRunner runner;

	public static void Post(Action call)
	{
		if (runner == null)
		{
			// A new runner (first use, or after the engine ended every object) starts with no calls.
			pending.Clear();
			GameObject host = new GameObject("~PluginCallbacks");
			UnityEngine.Object.DontDestroyOnLoad(host);
			runner = host.AddComponent<NextFrameRunner>();
		}
		pending.Add(new KeyValuePair<int, Action>(Time.frameCount, call));
	}

	internal static void RunPending()
	{
		int frame = Time.frameCount;
		List<Action> due = new List<Action>();
		for (int i = 0; i < pending.Count; i++)
		{
			if (pending[i].Key >= frame) continue;
			due.Add(pending[i].Value);
			pending.RemoveAt(i--);
		}
		foreach (Action call in due) call();
	}
}

class NextFrameRunner : MonoBehaviour
{
	void Update()
	{
		NextFrame.RunPending();
	}
}
