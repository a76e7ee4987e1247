/*
 * Each frame, when a target is set, moves this object to the target's position plus
 * positionOffset. SetTarget assigns both values.
 */
using UnityEngine;

public class TargetTracking : MonoBehaviour {

	public CapsuleCollider targetObject;

	public Vector3 targetPos;
	public Vector3 positionOffset;

	private Bounds bounds;

	public void SetTarget(CapsuleCollider target, Vector3 offset)
	{
		targetObject = target;
		positionOffset = offset;
	}

	void Update () 
	{
		if (targetObject!=  null)
		{
			transform.position = targetObject.transform.position + positionOffset;
		}
	}

}
