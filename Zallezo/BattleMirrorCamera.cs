/*
 * Every frame, copies stageCamera's local position and rotation onto this object, and does nothing
 * while stageCamera is unassigned. Local values are copied, not world values.
 */
using UnityEngine;
using Shot = Zallezo.Skill.Action.Shot;
using Attribute = Zallezo.Skill.Attribute;

namespace Zallezo
{
public class BattleMirrorCamera : MonoBehaviourExtends {
	
		public Camera stageCamera;
		
		public void Awake ()
		{
		}
	
		public void Update ()
		{
				UpdateTransform();
		}
	
		private void UpdateTransform ()
		{
				if (stageCamera == null) {
						return;
				}
				gameObject.transform.localPosition = stageCamera.gameObject.transform.localPosition;
				gameObject.transform.localRotation = stageCamera.gameObject.transform.localRotation;
		}
}
}
