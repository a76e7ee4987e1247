/*
 * Drives scene lighting through two mset skies, with brightness controlled by each sky's
 * CamExposure. mainSky lights renderers by default, and pointUpSky lights only renderers whose
 * SkyAnchor was bound to it by AddPointUpObject. _camExposure holds the base exposure of the
 * current mode. The ChangeTo*Setting methods load it from the camExp presets, and
 * ResetAllBrightness fades back to it. Exposure changes are LeanTween value tweens keyed on the
 * sky's GameObject, so a new change cancels a running one.
 */
using UnityEngine;
using Zallezo;
using System.Collections.Generic;

public class LightManager : MonoBehaviourSingleton<LightManager> {
	/// <summary>
	/// Scene references set in the inspector; Awake dereferences both skies, so mainSky and
	/// pointUpSky must be assigned.
	/// </summary>
	[System.Serializable]
	public class Widgets{
		public mset.Sky mainSky;
		public mset.Sky pointUpSky;

		public Light mainLight;
        public Light pointLight_outside;
        public Light directionalFillLight;
        public GameObject modelViewerLights;
	}
	
	/// <summary>
	/// Exposure presets per screen; start is applied at load, and the others are copied into
	/// _camExposure by the matching ChangeTo*Setting method.
	/// </summary>
	[System.Serializable]
	public class CamExposures{
		public float start;
		public float basic;
		public float battle;
		public float deckEditor;
		public float modelViewer;
        public float shop;
	}
    [SerializeField]
    float _DefaultDarkBrightness;
    /// <summary>
    /// Goes through Instance, so reading it with no LightManager in the scene throws
    /// NullReferenceException.
    /// </summary>
    public static float DefaultDarkBrightness { get { return Instance._DefaultDarkBrightness; } }

	public Widgets wgt;

	Animator lightAnim;
	public CamExposures camExp;
	
    /// <summary>
    /// Anchors rebound to pointUpSky, kept so RemoveAllPointUpObjects can send each one back to
    /// mainSky.
    /// </summary>
    List<mset.SkyAnchor> pointUpAnchorList = new List<mset.SkyAnchor>();
    List<Renderer> pointUpRendList = new List<Renderer>();

	float finalBrightness = 1f;

    public float startAnimDelay = 1f;
    public float startAnimDuration = 1f;

    /// <summary>
    /// Base exposure of the current mode, the target for Start's fade-in and for
    /// ResetAllBrightness.
    /// </summary>
    float _camExposure = 1f;

	//============================================
	// Base
	//============================================
    public override void Awake()
    {
		base.Awake();
        lightAnim = gameObject.GetComponent<Animator>();

        // Both skies start at the start preset, but Start later fades only mainSky, so pointUpSky
        // keeps camExp.start until a setting method or reset changes it.
        wgt.mainSky.CamExposure = camExp.start;
        wgt.pointUpSky.CamExposure = camExp.start;

        _camExposure = camExp.basic;
    }

    public void Start() {
        // With startAnimDelay 1 and startAnimDuration 1, mainSky reaches camExp.basic two seconds
        // after Start.
        LeanTween.delayedCall( gameObject, startAnimDelay, () => {
            ChangeMainBrightness( _camExposure, startAnimDuration );
        } );
    }

	//============================================
	// Light Change
    //============================================
    public static void AddPointUpObject(GameObject go) {
        LightManager ins = LightManager.Instance;

        // Includes renderers on go itself; calling this twice for the same object adds its anchors
        // to the list twice.
        Renderer[] rendArr = go.GetComponentsInChildren<Renderer>();

        foreach ( Renderer rend in rendArr ) {
            mset.SkyAnchor anc = rend.GetComponent<mset.SkyAnchor>();

            if ( anc == null ) {
                anc = rend.gameObject.AddComponent<mset.SkyAnchor>();
            }

            SetPointUpSky( anc );
            ins.pointUpAnchorList.Add( anc );
        }
    }

    public static void ChangeMainBrightness(float brightness, float duration = 0.5f) {
        ChangeBrightness( brightness, Instance.wgt.mainSky, duration );
    }

    public static void ChangePointUpBrightness( float brightness, float duration = 0.5f ) {
        ChangeBrightness( brightness, Instance.wgt.pointUpSky, duration );
    }

    public static void ChangeBrightness(float brightness, mset.Sky sky, float duration) {
        LightManager ins = LightManager.Instance;

        // Cancels every LeanTween on the sky's GameObject, so a new target replaces a fade in
        // progress instead of competing with it.
        LeanTween.cancel( sky.gameObject );
        // Starts from the current CamExposure, so an interrupted fade continues smoothly: a sky at
        // 0.7 given a target of 0.3 over 0.5 s goes from 0.7 to 0.3.
        LeanTween.value( sky.gameObject, sky.CamExposure, brightness, duration ).setOnUpdate( ( float val ) => {
            sky.CamExposure = val;
        } );
	}

    public static void ResetAllBrightness(float duration = 0.5f) {
        ChangeMainBrightness( Instance._camExposure, duration );
        ChangePointUpBrightness( Instance._camExposure, duration);
        // Rebinding waits until both fades end, when both skies share the same exposure, so moving
        // anchors back to mainSky causes no visible jump. This call is not tied to a GameObject,
        // so cancelling a sky's tweens does not stop it.
        LeanTween.delayedCall( duration, RemoveAllPointUpObjects );
	}
	
    public static void RemoveAllPointUpObjects() {
        LightManager ins = LightManager.Instance;

        // Anchors are rebound before the list is cleared; clearing alone would leave the renderers
        // lit by pointUpSky.
        foreach ( mset.SkyAnchor anchor in ins.pointUpAnchorList) {
            SetMainSky( anchor );
        }

        ins.pointUpAnchorList.Clear();
	}
	
    static void SetPointUpSky( mset.SkyAnchor anc ) {
        anc.BindType = mset.SkyAnchor.AnchorBindType.TargetSky;
        anc.AnchorSky = LightManager.Instance.wgt.pointUpSky;
        anc.HasChanged = true;
    }

    /// <summary>
    /// Keeps the TargetSky bind type but clears AnchorSky, and HasChanged is set so the change is
    /// picked up.
    /// </summary>
    static void SetMainSky( mset.SkyAnchor anc ) {
        anc.BindType = mset.SkyAnchor.AnchorBindType.TargetSky;
        anc.AnchorSky = null;
        anc.HasChanged = true;
    }

    static void DisableAnimator(mset.Sky sky) {
        LightManager ins = LightManager.Instance;

        if ( ins.lightAnim == null || !ins.lightAnim.enabled ) {
            return;
        }

        ins.finalBrightness = sky.CamExposure;
        ins.lightAnim.enabled = false;
        sky.CamExposure = ins.finalBrightness;
	}

	/// <summary>
	/// lightAnim comes from GetComponent in Awake and is null with no Animator on this object,
	/// which makes this throw; the enum's integer value drives the Animator's State parameter.
	/// </summary>
	public static void PlayAnimation(LightAnimState state){
        LightManager ins = LightManager.Instance;

        ins.lightAnim.enabled = true;
        ins.lightAnim.SetInteger( "State", ( int )state );
	}

	public static void ChangeToBasicSetting(){
        // pointUpSky jumps to the new exposure at once, while mainSky fades to it over 2.5 s; the
        // other ChangeTo*Setting methods follow the same steps.
        LightManager.Instance._camExposure = LightManager.Instance.camExp.basic;
        LightManager.Instance.wgt.pointUpSky.CamExposure = LightManager.Instance._camExposure;

        ChangeMainBrightness(LightManager.Instance._camExposure, 2.5f);
	}

	public static void ChangeToBattleSetting(){
        LightManager.Instance._camExposure = LightManager.Instance.camExp.battle;
        LightManager.Instance.wgt.pointUpSky.CamExposure = LightManager.Instance._camExposure;

        ChangeMainBrightness(LightManager.Instance._camExposure, 2.5f);
	}
	
	public static void ChangeToDeckEditorSetting(){
        LightManager.Instance._camExposure = LightManager.Instance.camExp.deckEditor;
        LightManager.Instance.wgt.pointUpSky.CamExposure = LightManager.Instance._camExposure;

        ChangeMainBrightness(LightManager.Instance._camExposure, 2.5f);

        // Deck editor hides the model viewer lights and the model viewer shows them; the other
        // settings leave them unchanged.
        LightManager.Instance.wgt.modelViewerLights.SetActive( false );
    }

    public static void ChangeToModelViewerSetting() {
        LightManager.Instance._camExposure = LightManager.Instance.camExp.modelViewer;
        LightManager.Instance.wgt.pointUpSky.CamExposure = LightManager.Instance._camExposure;

        ChangeMainBrightness( LightManager.Instance._camExposure, 2.5f );

        LightManager.Instance.wgt.modelViewerLights.SetActive( true );
    }

    public static void ChangeToShopSetting() {
        LightManager.Instance._camExposure = LightManager.Instance.camExp.shop;
        LightManager.Instance.wgt.pointUpSky.CamExposure = LightManager.Instance._camExposure;

        ChangeMainBrightness( LightManager.Instance._camExposure, 2.5f );
    }

    /// <summary>
    /// Switches mainLight, pointLight_outside and directionalFillLight together, by their
    /// GameObjects.
    /// </summary>
    public static void ToggleUnuseLightsInModelViewer( bool b ) {
        LightManager.Instance.wgt.mainLight.gameObject.SetActive( b );
        LightManager.Instance.wgt.pointLight_outside.gameObject.SetActive( b );
        LightManager.Instance.wgt.directionalFillLight.gameObject.SetActive( b );
    }
}
