/*
 * Scene-wide singleton holding camera, overlay and bloom references. The Move methods toggle the
 * UICamera and BattleCamera3D components on this object. ShowBlackWall fades a dimming overlay in
 * or out with LeanTween. ChangeBloom enables at most one of the two bloom effects, depending on
 * quality and bloomType. Start applies bloom and the menu camera state after Awake has fetched the
 * components.
 */
using UnityEngine;
using System;

using Zallezo;
using Shot = Zallezo.Skill.Action.Shot;

namespace Zallezo
{
public class CameraManager : MonoBehaviourSingleton<CameraManager> {
	
	[SerializeField]
	public GameObject blackWall;
	
	[SerializeField]
	public UICamera cameraNGUI;
	
	[SerializeField]
	public UICamera cameraFrontLayer;
	
	[SerializeField]
	public Camera cameraCreature;
	
	[SerializeField]
	public UnityStandardAssets.ImageEffects.BloomOptimized bloom;
	
	[SerializeField]
	public UnityStandardAssets.ImageEffects.BloomOptimized bloomForModelView;

	[SerializeField]
	public Camera camera3D;

	/// <summary>
	/// Starts as Default, the enum's first value, until ChangeBloom(BloomType) sets it.
	/// </summary>
	public BloomType bloomType{get; private set;}

	UICamera _uiCamera;
	BattleCamera3D _battleCamera;
	GameObject _footer;
	
	int _currentLV = 1;

	public enum BloomType{
		Default,
		ModelView,

	}
	
	void Awake ()
	{

		_uiCamera = GetComponent<UICamera>();
		_battleCamera = GetComponent<BattleCamera3D>();
	}
	
	// Use this for initialization
	void Start () {
		ChangeBloom();
		MoveToMenu();
	}

	public void MoveToDeck(){
		
		_uiCamera.enabled = true;
	}
	
	/// <summary>
	/// Entering battle also hides the main header.
	/// </summary>
	public void MoveToBattle ()
	{
		_battleCamera.enabled = true;
		_uiCamera.enabled = true;
		
		SubSceneManager.Instance.main.SetHeaderActive(false);
	}
	
	public void MoveToShop ()
	{
		_uiCamera.enabled = true;
	}
	
	public void MoveToMenu ()
	{
		_battleCamera.enabled = false;
		_uiCamera.enabled = true;
	}

	public void MoveToDeckCardDetail(bool flg){
		camera3D.enabled = flg;
	}
	
	public void ShowBlackWall (bool isShow, float z = 0, float time = 0.5f, float alpha = 0.4f)
	{

		// Cancelling first stops a pending hide's delayed deactivation. For example, hiding and
		// then showing again within 0.5 s leaves the wall active.
		if (isShow) {
			blackWall.SetActive(true);
			LeanTween.cancel(blackWall);
			LeanTween.moveLocalZ(blackWall, z, 0.2f);
			LeanTween.alpha(blackWall, alpha, time).setEase(TweenManager3D.Instance.InOut1);
		} else {
			LeanTween.cancel(blackWall);
			LeanTween.alpha(blackWall, 0, time).setEase(TweenManager3D.Instance.InOut1);
			LeanTween.delayedCall(blackWall, time, delegate {
				blackWall.SetActive(false);
			});
		}
	}
	
	public void ChangeBloom(BloomType type){
		bloomType = type;
		ChangeBloom ();
	}

	public void ChangeBloom(){
		// Low quality turns both blooms off whatever bloomType is; otherwise exactly one is
		// enabled.
		if (QualityManager.Instance.quality == QualityType.Low) {
			bloom.enabled = false;
			bloomForModelView.enabled = false;
		}else{
			if (bloomType == BloomType.Default) {
				bloom.enabled = true;
				bloomForModelView.enabled = false;
			}else if(bloomType == BloomType.ModelView){
				bloom.enabled = false;
				bloomForModelView.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Does nothing if the creature camera has no PinchZoom. Otherwise it resets the zoom before
	/// setting focus mode.
	/// </summary>
	public void ResetCreatureCamera(bool focus = false){
		PinchZoom zoom = cameraCreature.GetComponent<PinchZoom>();
		if (zoom == null) {
			return;
		}
		zoom.ResetZoom();
		zoom.focusMode = focus;		
	}
}
}
