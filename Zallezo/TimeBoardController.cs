/*
 * Drives a turn-timer disc and an end-turn button for a battle. Callers push the turn length, the
 * remaining time and whose side is moving; each frame, Update adds the real time since
 * ResetDiffTime to the last server elapsed time, turns that into a disc angle, picks an animator
 * state for the button, and forces the turn to end when the local player's time runs out.
 * RotateInStartTurn pauses the per-frame update, tweens the disc from its old angle to the new
 * one, and resumes after half a second. StopUpdateRemain freezes the timing values, so server
 * updates are ignored until StartUpdateRemain.
 */
using UnityEngine;

namespace Zallezo
{
public class TimeBoardController : MonoBehaviour
{
	/// <summary>
	/// Side number of the local player; SetSide overwrites it only when it is given a nonzero
	/// value.
	/// </summary>
	private int yourSide = 1;
	private bool isAuto = true;
	/// <summary>
	/// Last state sent through SetButtonState, used to skip repeated states and to choose when a
	/// sound plays.
	/// </summary>
	private State buttonState;
	private float turnTime = 0;
	/// <summary>
	/// Seconds already elapsed in the turn according to the server, as of the last SetRemainTime.
	/// </summary>
	private float serverPassTime = 0;
	/// <summary>
	/// Real-time stamp taken by ResetDiffTime; diffTime measures from here.
	/// </summary>
	private float lastUpdateTime = 0;
	/// <summary>
	/// Side whose turn it is; 0 means no turn has started, and Update does nothing.
	/// </summary>
	private int side = 0;
	/// <summary>
	/// While true, SetTurnTime, SetRemainTime and ResetDiffTime leave the timing values untouched.
	/// </summary>
	private bool isSideChanged = false;

	private bool isBattleEnd = false;
	private Animator buttonAnimator;
	private bool _isLightEnabled = false;

    public Widgets widgets;

	public bool isTurnTimeOut = false;
	public bool isPressed { get; set; }
	public bool isLightEnabled
	{
		get { return _isLightEnabled; }
		set
		{
			_isLightEnabled = value; 
			Debug.LT("light:" + value, 1);
		}
	}
	private float diffTime
	{
		get { return Time.realtimeSinceStartup - lastUpdateTime; }
	}
	/// <summary>
	/// Elapsed turn time, clamped to turnTime: with turnTime 60, serverPassTime 50 and 15 s since
	/// the reset, 65 is not below 60, so the result is 60.
	/// </summary>
	private float passTurnTime
	{
		get
		{
			if (serverPassTime + this.diffTime < turnTime)
			{
				return serverPassTime + this.diffTime;
			}
			return turnTime;
		}
	}

	void Awake()
	{
		buttonAnimator = this.gameObject.GetComponent<Animator>();
		RotateDisc(90f);
	}
	void Update()
	{
		if (side == 0 || isAuto == false || isBattleEnd == true)
		{
			return;
		}
		// In the dream stack tutorial the disc does not turn, and the animator is set directly,
		// bypassing SetButtonState, so buttonState is not updated.
		if (MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo != null && MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo.tutorialFlag == (int)TUTORIAL_TYPE.DREAM_STACK)
		{
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo.tutorialFlag == (int)TUTORIAL_TYPE.DREAM_STACK && this.side == this.yourSide)
			{
				this.buttonAnimator.SetInteger("state", (int)State.Enabled);
			}
			else if (MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo.tutorialFlag == (int)TUTORIAL_TYPE.DREAM_STACK && this.side != this.yourSide)
			{
				this.buttonAnimator.SetInteger("state", (int)State.Disabled);
			}
			return;
		}
		float angle = CalcAngle();
		RotateDisc(angle);

		UpdateLightButton();
		TurnEndConfirmation();
	}

	public void TurnEndConfirmation()
	{
		// Fires only on the local player's turn once time is used up and the orbit is enabled;
		// isTurnTimeOut, cleared in EndBattle, keeps it from firing again, and replays never force
		// a turn end.
		if (isTurnTimeOut == false && side == yourSide && turnTime - passTurnTime <= 0f &&
		    MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.battleStage.isEnabledOrbit)
		{
			if (MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.battleStage.binfo.isReplay)
			{
				return;
			}
			isTurnTimeOut = true;
			MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.battleStage.ForcedTurnEndByTimeBoard();
            

        }
	}

	private static System.Action ads;


	//Number speciied in seconds.
	public void SetTurnTime(int time)
	{
		if (isSideChanged)
		{
			return;
		}
		turnTime = (float)time;
	}

	public void SetRemainTime(int time)
	{
		if (isSideChanged)
		{
			return;
		}
		// Converts remaining time to elapsed time: turnTime 60 and remaining 45 give 15; a
		// negative remaining time is clamped to the whole turn.
		serverPassTime = turnTime - (float)time;
		if (serverPassTime > turnTime)
		{
			serverPassTime = turnTime;
		}
	}
	
	/// <summary>
	/// A yourSide of 0 keeps the previously known local side.
	/// </summary>
	public void SetSide(int side, int yourSide = 0)
	{
		if(yourSide != 0){ this.yourSide = yourSide; }
		this.side = side;
	}

	public void ResetDiffTime()
	{ 
		if (isSideChanged)
		{
			return;
		}
		lastUpdateTime = Time.realtimeSinceStartup;
	}

	public void StopUpdateRemain()
	{ 
		isSideChanged = true;
	}

	public void StartUpdateRemain()
	{
		isSideChanged = false;
	}

	private float CalcAngle()
	{
		// A turn length below one second returns 0 and avoids dividing by zero.
		if (turnTime < 1)
		{
			return 0f;
		}
		// The local turn sweeps 0 to 180 degrees and the opponent's turn sweeps 180 to 360; 30 of
		// 60 s on the opponent's turn gives 0.5 * 180 + 180 = 270.
		float baseAngle = side == yourSide ? 0f : 180f;
		return ((this.passTurnTime / turnTime) * 180f) + baseAngle;
	}

	void RotateDisc(float angle)
	{
		// Zeroing the angles first makes the rotation absolute about the local Y axis rather than
		// adding to the current one.
		widgets.disc.transform.localEulerAngles = new Vector3(0, 0, 0);
		widgets.disc.transform.Rotate(new Vector3(0, angle, 0));
	}

	public void PlayDirectFirst(bool isFirst)
	{
		RotateDisc(90f);
		
		MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB05_Counter, SePlayType.Loop);
		string animName = isFirst ? "TimeBoard_Rot_01_Player" : "TimeBoard_Rot_02_Enemy";
		widgets.discAnim.Play (animName);
	}

    /// <summary>
	///   Cam移動用
	/// </summary>
	/// <param name="isDefault"></param>
	public void ChangePosition(bool isDefault = true)
    {
        // Slides the board to its local origin, or 0.1 along X, over 0.5 s.
        if (this.gameObject == null || MonoBehaviourSingleton<TweenManager3D>.Instance == null) { return; }

        if (isDefault)
        {
			LeanTween.moveLocal(this.gameObject, new Vector3(0f, 0f, 0f), 0.5f).setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);
        
		} 
		else
		{
			LeanTween.moveLocal(this.gameObject, new Vector3(0.1f, 0f, 0f), 0.5f).setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);		
		}
    }

	public void RotateInStartTurn(BattleStageData battleData)
	{
		// Stops Update from overwriting the disc angle while the tween runs.
		isAuto = false;
		// Measured from the old timing values, before the new ones below are applied.
		float startAngle = CalcAngle();
		
		ResetDiffTime();
		SetTurnTime(battleData.turnTime);
		SetRemainTime(battleData.remainTurnTime);
		SetSide(battleData.currentSide, battleData.you.side);

		// The difference is wrapped into -180..180 so the disc turns the short way: from 350 to 10
		// the raw difference of -340 becomes +20.
		float distAngle = CalcAngle() - startAngle;
		
		// はみ出す時
		if(distAngle < -180){ distAngle+=360; }
		else if(distAngle > +180){ distAngle-=360; }

		// Relative rotation about local up, starting from wherever the disc currently is.
		LeanTween.rotateAroundLocal(widgets.disc, Vector3.up, distAngle, 0.4f)
			.setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOutBound);

		MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB05_Counter, SePlayType.Once);
        LeanTween.delayedCall(0.4f, () =>
		{
			MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB11_Counter_Stop, SePlayType.Once);
		});
		// Runs just after the 0.4 s tween, restoring per-frame updates and turning the light on.
		LeanTween.delayedCall(0.5f,() =>
        {
			isAuto = true;
			isLightEnabled = true;
		}
        );
	}

	public void UpdateLightButton()
	{
		if (buttonAnimator == null) { return; }
		if (side == yourSide)
		{
			if (!isLightEnabled)
			{
				this.SetButtonState(Zallezo.TimeBoardController.State.Disabled);
			}
			else if (isPressed)
			{
				this.SetButtonState(Zallezo.TimeBoardController.State.Pressed);
			}
			else if (turnTime - passTurnTime < 20)
			{
				this.SetButtonState(Zallezo.TimeBoardController.State.Passing);
			}
			else
			{
				this.SetButtonState(Zallezo.TimeBoardController.State.Enabled);
			}
		}
		else
		{
			this.SetButtonState(Zallezo.TimeBoardController.State.Disabled);
		}
	}

	private void SetButtonState(State state)
	{
		// Repeated states are skipped, so sounds play only on a real change.
		if (buttonState == state) { return; }
		
		// ボタンを押せるようになった瞬間だけ
		if (state == Zallezo.TimeBoardController.State.Enabled
		    && buttonState == Zallezo.TimeBoardController.State.Disabled)
		{
			MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB13_Counter_Flashes, SePlayType.Once);
		}
		// デフォルトに戻すとき
		else if (state == Zallezo.TimeBoardController.State.Disabled)
		{
			MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB13_Counter_Flashes, SePlayType.Once);
		}

		buttonState = state;
		buttonAnimator.SetInteger("state", (int)state);
	}

	public void OnClickTurnEnd()
	{
		// The click is forwarded only while a stage exists, the player is in the game and the
		// battle is not finished.
		if(MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.battleStage != null)
		{ 
			if (MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.battleStage.isOutGame == false)
			{
				if (MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.battleStage.isFinish == false)
				{
					MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.battleStage.OnClickTurnEnd();
				}
			}
		}
	}

    public void OnPressTurnEnd()
    {
        isPressed = true;
    }

    public void OnReleaseTurnEnd()
    {
        isPressed = false;
    }

    public void EndBattle()
	{
		// The animator is set directly, and buttonState is recorded as Disabled so the next
		// SetButtonState compares against it.
		buttonAnimator.SetInteger("state", (int)State.Disabled);
		isAuto = false;
		buttonState = State.Disabled;
		isTurnTimeOut = false;
		//ボード正面に戻す
		ChangePosition(true);
	}

	public void BattleFinish()
	{
		// Update stays idle until StartBattle clears this.
		isBattleEnd = true;
		buttonAnimator.SetInteger("state", (int)State.Disabled);
		buttonState = State.Disabled;
	}

    public void StartBattle(bool battleRestart = false) 
    {
		isBattleEnd = false;
		isAuto = true;
		var angle = CalcAngle();
		
		// A fresh start shows the disc edge-on at 90 and sets side to 0, so Update waits for
		// SetSide; a restart keeps the angle from the retained timing values and turns the light
		// on.
		if (!battleRestart)
		{
			angle = 90f;
			side = 0;
		}
		else
		{
            isLightEnabled = true;
		}

		RotateDisc(angle);
    }

    public void ToggleLight(bool b)
    {
        isLightEnabled = b;
    }

    //バトルシーンのタイムボードが複数あるため（シーンクロスするとき二重化することがあるため）
    //オブジェクト破棄時にはtweenも止めて消えてないタイムボードが動かないようにしています。
    private void OnDestroy()
	{
		// Cancels tweens on this object when it is destroyed.
		LeanTween.cancel(this.gameObject);
	}

    /// <summary>
    /// Values are passed to the animator as the integer parameter "state".
    /// </summary>
    public enum State
    {
        Disabled = 0,
        Enabled = 1,
        Passing = 2,
        Pressed = 3
    }

    [System.Serializable]
    public class Widgets
    {
        public GameObject disc;
        public Animation discAnim;
        public GameObject lightButton;
    }
}
}
