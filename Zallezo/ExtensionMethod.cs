using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// Extensions on engine objects.
	/// </summary>
	public static class ExtensionMethod
	{
		/// <summary>
		/// Parents child under parent. As with Transform.SetParent, worldPositionStays keeps the
		/// world position, rotation and scale; otherwise the local values stay as they were, now
		/// counted from the new parent.
		/// </summary>
		public static void PutInto(this GameObject child, GameObject parent, bool worldPositionStays = false)
		{
			Transform t = child.transform;
			Vector3 position = t.localPosition;
			Quaternion rotation = t.localRotation;
			Vector3 scale = t.localScale;
			t.parent = parent.transform;
			if (!worldPositionStays)
			{
				t.localPosition = position;
				t.localRotation = rotation;
				t.localScale = scale;
			}
		}

		public static void ResetLocal(this Transform t)
		{
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
		}

		public static void SetLayerRecursively(this GameObject go, int layer)
		{
			go.layer = layer;
			foreach (Transform child in go.transform)
			{
				child.gameObject.SetLayerRecursively(layer);
			}
		}

		/// <summary>
		/// Shows or hides every renderer under go; the objects stay active.
		/// </summary>
		public static void SetVisible(this GameObject go, bool visible)
		{
			foreach (Renderer r in go.GetComponentsInChildren<Renderer>(true))
			{
				r.enabled = visible;
			}
		}

		/// <summary>
		/// Detaches the children at once, so a grid repositioned in the same frame no longer counts
		/// them, and destroys them at the end of the frame.
		/// </summary>
		public static void RemoveAllChild(this Transform parent)
		{
			foreach (Transform child in parent)
			{
				Object.Destroy(child.gameObject);
			}
			parent.DetachChildren();
		}

		/// <summary>
		/// Appends m to the renderer's own material list. The shared list is used, so m itself is
		/// placed (not a copy) and RemoveMaterial can find it again.
		/// </summary>
		public static void AddMaterial(this Renderer r, Material m)
		{
			Material[] old = r.sharedMaterials;
			Material[] mats = new Material[old.Length + 1];
			old.CopyTo(mats, 0);
			mats[old.Length] = m;
			r.sharedMaterials = mats;
		}

		/// <summary>
		/// Takes every slot holding m out of the renderer's material list.
		/// </summary>
		public static void RemoveMaterial(this Renderer r, Material m)
		{
			System.Collections.Generic.List<Material> mats = new System.Collections.Generic.List<Material>(r.sharedMaterials);
			mats.RemoveAll(a => a == m);
			r.sharedMaterials = mats.ToArray();
		}
	}
}
