/*
 * Controls render quality, screen resolution and an idle-based frame-rate drop for the app through
 * one singleton instance. Init stores a default screen size once and applies the quality saved in
 * PlayerPrefs. ChangeQuality switches the Unity quality level, bloom, resolution and the saved
 * choice together. ChangeScreenResolution shrinks the default size to a target height and keeps
 * the aspect ratio. After SetLowFpsMode(true), Update lowers the target frame rate after ten
 * seconds without a mouse press and raises it again on the next press.
 */
using UnityEngine;

namespace Zallezo
{
public class QualityManager : MonoBehaviourSingleton<QualityManager> {
    /// <summary>
    /// Applied through SetFrameRate: HIGH_FPS while the user is active or the low-FPS mode is off,
    /// LOW_FPS after the idle period.
    /// </summary>
    public static readonly int HIGH_FPS = 30;
    public static readonly int LOW_FPS = 5;
    /// <summary>
    /// Target screen heights in pixels, applied by ChangeScreenResolution.
    /// </summary>
    public static readonly int HIGH_RESOLUTION = 750;
    public static readonly int LOW_RESOLUTION = 640;

    public Zallezo.QualityType quality { get; private set; }

    // ターゲットの最大解像度の指定
    public int defaultHeightResolution { get; private set; }

    /// <summary>
    /// Both default sizes stay zero until _Init or the first ChangeScreenResolution fills them;
    /// ChangeScreenResolution divides by the height.
    /// </summary>
    public int defaultWidthResolution { get; private set; }

    /// <summary>
    /// Becomes true on the first Init call whose size is not 0×0.
    /// </summary>
    public bool isInit { get; private set; }

    public override void Start()
    {
        base.Start();
    }

    public static void Init(int defWidth, int defHeight)
    {
        // A 0×0 size is ignored and leaves isInit false, so a later call can still initialize.
        if (defWidth == 0 && defHeight == 0)
        {
            return;
        }
        MonoBehaviourSingleton<QualityManager>.Instance._Init(defWidth, defHeight);
    }

    #region FPS制御
    /// <summary>
    /// DontCheck turns the idle check off, CheckOnHigh runs at HIGH_FPS and waits for idling, and
    /// CheckOnLow has dropped to LOW_FPS and waits for a press.
    /// </summary>
    public enum FpsModeState
    {
        DontCheck = 0,
        CheckOnHigh,
        CheckOnLow
    }
    /// <summary>
    /// Starts as DontCheck, the enum's zero value, so Update does nothing until SetLowFpsMode(true)
    /// is called.
    /// </summary>
    private FpsModeState fpsModeState;
    private float checkInputStartTime;
    /// <summary>
    /// Seconds without a mouse press before the rate drops to LOW_FPS.
    /// </summary>
    private readonly float CHANGE_FPS_TIME = 10.0f;
    #endregion

    void _Init(int defWidth, int defHeight)
    {
        // Runs once only. Later calls keep the first default size.
        if (isInit)
        {
            return;
        }
        isInit = true;
        // ChangeQuality writes 1 for Low and 0 for High; when nothing is stored yet, the default 0
        // selects High.
        int ppNum = PlayerPrefs.GetInt(PPKey.QualityLow, 0);
        if (ppNum == 0)
        {
            quality = Zallezo.QualityType.High;
        }
        else
        {
            quality = Zallezo.QualityType.Low;
        }

        // CameraManager may not exist yet at this point, so bloom is only refreshed when an
        // instance is present.
        if (MonoBehaviourSingleton<CameraManager>.Instance != null)
        {
            MonoBehaviourSingleton<CameraManager>.Instance.ChangeBloom();
        }

        int fixedHeight = 0;
        if (quality == Zallezo.QualityType.High)
        {
            fixedHeight = HIGH_RESOLUTION;
        } else {
            fixedHeight = LOW_RESOLUTION;
        }
        
        MonoBehaviourSingleton<QualityManager>.Instance.defaultWidthResolution = defWidth;
        MonoBehaviourSingleton<QualityManager>.Instance.defaultHeightResolution = defHeight;

        // For example, a 1334×750 default with High gives a ratio of 1, so the native size is
        // kept.
        ChangeScreenResolution(fixedHeight);
    }

    void Update()
    {
        UpdateForLowFpsMode();
    }

	public static void ChangeQuality(Zallezo.QualityType type)
	{
		// Low uses quality level 0 and High uses level 1, and the choice is stored at once so the
		// next _Init restores it.
		MonoBehaviourSingleton<QualityManager>.Instance.quality = type;

		if (MonoBehaviourSingleton<QualityManager>.Instance.quality == Zallezo.QualityType.Low)
		{
			QualitySettings.SetQualityLevel(0);

			if (MonoBehaviourSingleton<CameraManager>.Instance != null)
			{
				MonoBehaviourSingleton<CameraManager>.Instance.ChangeBloom();
			}
			
			ChangeScreenResolution(LOW_RESOLUTION);
			PlayerPrefs.SetInt(PPKey.QualityLow, 1);
		}
		else
		{
			QualitySettings.SetQualityLevel(1);
			
			if (MonoBehaviourSingleton<CameraManager>.Instance != null)
			{
				MonoBehaviourSingleton<CameraManager>.Instance.ChangeBloom();
			}

			ChangeScreenResolution(HIGH_RESOLUTION);
			PlayerPrefs.SetInt(PPKey.QualityLow, 0);
		}
		// Writes the changed preference to storage now instead of waiting for the app to quit.
		PlayerPrefs.Save();
	}

    public static void ChangeScreenResolution(int fixedHeight = 0)
    {
        // The native size is captured only once, because SetResolution changes Screen.width and
        // Screen.height afterwards.
        if (MonoBehaviourSingleton<QualityManager>.Instance.defaultHeightResolution == 0)
        {
            MonoBehaviourSingleton<QualityManager>.Instance.defaultHeightResolution = Screen.height;
            MonoBehaviourSingleton<QualityManager>.Instance.defaultWidthResolution = Screen.width;
        }

        if (fixedHeight == 0)
        {
            fixedHeight = MonoBehaviourSingleton<QualityManager>.Instance.defaultHeightResolution;
        }

        // The ratio is capped at 1, so the screen is never upscaled. For example, at 1334×750 with
        // Low: 640/750 gives 0.853, which sets 1138×640.
        float ratio = (float)fixedHeight / MonoBehaviourSingleton<QualityManager>.Instance.defaultHeightResolution;
        if( ratio > 1.0f ) {
            ratio = 1.0f;
        }
            
        int width = (int)(MonoBehaviourSingleton<QualityManager>.Instance.defaultWidthResolution * ratio);
        int height = (int)(MonoBehaviourSingleton<QualityManager>.Instance.defaultHeightResolution * ratio);

        Screen.SetResolution(width, height, true, 0);
    }

    void UpdateForLowFpsMode()
    {
        if (fpsModeState == FpsModeState.DontCheck) return;

        // Any press restores HIGH_FPS and restarts the idle timer.
        if (Input.GetMouseButton(0))
        {
            checkInputStartTime = Time.time;
            if (fpsModeState == FpsModeState.CheckOnLow)
            {
                fpsModeState = FpsModeState.CheckOnHigh;
                SetFrameRate(QualityManager.HIGH_FPS);
            }
        }
        else if (Time.time - checkInputStartTime > CHANGE_FPS_TIME)
        {
            // After the idle period this branch runs on every frame until the next press and sets
            // LOW_FPS again each time.
            fpsModeState = FpsModeState.CheckOnLow;
            SetFrameRate(QualityManager.LOW_FPS);
        }
    }

    public static void SetFrameRate(int num)
    {
        Application.targetFrameRate = num;
    }

    public static void SetLowFpsMode(bool isUse)
    {
        if (isUse)
        {
            // Starts at the high rate and resets the timer, giving a full idle period before the
            // first drop.
            MonoBehaviourSingleton<QualityManager>.Instance.fpsModeState = QualityManager.FpsModeState.CheckOnHigh;
        }
        else
        {
            MonoBehaviourSingleton<QualityManager>.Instance.fpsModeState = QualityManager.FpsModeState.DontCheck;
            // Turning the mode off restores HIGH_FPS at once, so a lowered rate does not stay in
            // effect.
            SetFrameRate(QualityManager.HIGH_FPS);
        }
        MonoBehaviourSingleton<QualityManager>.Instance.checkInputStartTime = Time.time;
    }

}
}
