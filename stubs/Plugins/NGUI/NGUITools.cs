// Stand-in for NGUI's NGUITools: helpers to add and remove UI children, set layers and depths,
// and find the camera that draws a layer.
using UnityEngine;

public static class NGUITools
{
	/// <summary>A copy of the prefab under the parent, at its origin, on the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>Destroys the object; a GameObject first leaves its parent, so that a grid
	/// repositioned at once no longer counts it.</summary>
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; i++) SetLayer(t.GetChild(i).gameObject, layer);
	}

	/// <summary>Adds the adjustment to the depth of the panels under the object, or of its
	/// widgets when it holds no panel. Returns 1 for panels, 2 for widgets, 0 for neither.</summary>
	public static int AdjustDepth(GameObject go, int adjustment)
	{
		if (go == null) return 0;
		UIPanel[] panels = go.GetComponentsInChildren<UIPanel>(true);
		if (panels.Length > 0)
		{
			foreach (UIPanel p in panels) p.depth += adjustment;
			return 1;
		}
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
		foreach (UIWidget w in widgets) w.depth += adjustment;
		return widgets.Length > 0 ? 2 : 0;
	}

	public static void BringForward(GameObject go)
	{
		AdjustDepth(go, 1000);
	}

	/// <summary>The camera that draws the layer. The engine stand-in keeps no culling masks, so
	/// every camera draws every layer (the engine's default): the camera placed on that layer is
	/// taken, else the first enabled camera.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		Camera first = null;
		foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
		{
			Camera cam = (Camera)o;
			if (!cam.enabled) continue;
			if (cam.gameObject.layer == layer) return cam;
			if (first == null) first = cam;
		}
		return first;
	}
}
