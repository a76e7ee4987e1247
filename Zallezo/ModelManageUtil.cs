/*
 * Helpers that fit a box collider to a model's mesh bounds, attach a ModelController and give a
 * fixed status position.
 */
using UnityEngine;

namespace Zallezo
{
	public class ModelManageUtil
	{
		public static void ChangeColliderSize(BoxCollider collider, GameObject model)
		{
			Bounds bounds = model.GetComponent<MeshFilter>().mesh.bounds;
			collider.size = bounds.size;
			collider.center = bounds.center;
		}
		
		public static ModelController InitModelController(GameObject model)
		{
			ModelController mc = model.AddComponent("ModelController") as ModelController;
			// GetComponentsInChildren checks the model itself first and includes inactive
			// children, so normalModel is the first mesh renderer found.
			MeshRenderer[] renderers = model.GetComponentsInChildren<MeshRenderer>(true);
			if(renderers != null && renderers.Length > 0)
			{
				mc.normalModel = renderers[0].gameObject;
			}
			return mc;
		}

		public static Vector3 GetStatusPosition(GameObject model)
		{
			return new Vector3(0.0325f, 0.08f, 0.0325f);
		}
		
	}
}
