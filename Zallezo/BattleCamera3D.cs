/*
 * Battle camera component that, when a hovered card leaves, notifies the card's parent object and
 * clears the battle UI's sub-selection timing. Init must supply the stage controller before
 * OutHoverCard runs.
 */
using UnityEngine;
using System;
using Attribute = Zallezo.Skill.Attribute;

namespace Zallezo
{
public class BattleCamera3D : MonoBehaviourExtends
{		
	[HideInInspector] public StageController3D stage3D;
	
	private Camera camera;
	
	public void Awake ()
	{
		camera = gameObject.GetComponent<Camera>();
	}
	
	public void Init (StageController3D stage3D)
	{
		this.stage3D = stage3D;
	}
	
	public void Update ()
	{
		UpdateInput();
	}
	
	private GameObject currentTarget;
	
	public void UpdateInput ()
	{
	}
	
	/// <summary>
	/// Does nothing when no target is held.
	/// </summary>
	public void OutHoverCard ()
	{
		if (currentTarget == null) {
			return;
		}
		
		// 消える時に強制的にマウスアップ
		currentTarget.transform.parent.SendMessage("OutHover", SendMessageOptions.DontRequireReceiver);
		// OnTouchUp is sent only while a card is being moved and the UI camera's last raycast hit
		// a collider.
		if (UICamera.lastHit.collider != null && stage3D.scene.bui.IsCardMove()) {
			currentTarget.transform.parent.SendMessage("OnTouchUp", SendMessageOptions.DontRequireReceiver);
		}
		
		if (stage3D.scene.bui.IsCardMove() || stage3D.scene.bui.IsCardEnter()) {
			stage3D.scene.bui.selectSubTiming = SelectTimingType.None;
		}
		
		currentTarget = null;
	}
}
}
