/*
 * Runs the battle opening sequence. SetChampions places both champions at their init anchors and
 * fills the name, faction and user labels. Play then starts a chain of timed steps, Play_2 to
 * Play_6, each one scheduled from the step before it with LeanTween.delayedCall. These steps dim
 * the scene, slide the champions in, show and hide the labels and a VS sprite, move the champions
 * to their battle places, and run the time board's first-turn display. Start and SetChampions must
 * both run before Play. Counted from Play, the callback fires after 0.5 + 4 + 1.5 + 1.2 + 6 = 13.2
 * seconds.
 */
using System;
using UnityEngine;

namespace Zallezo
{
	public class InitDirectionController : MonoBehaviour
	{
		/// <summary>
		/// Serialized anchors and references. The ssWidgets, battleStage and timeBoard properties
		/// inside it all read through subScene.
		/// </summary>
		public InitDirectionController.Widgets widgets = new InitDirectionController.Widgets();

		/// <summary>
		/// Callback handed to Play. It is invoked only by EndPlay, after the whole sequence.
		/// </summary>
		private System.Action endAct_Play;

		/// <summary>
		/// Champion views stored by SetChampions and moved by each Play step, so SetChampions must
		/// come before Play.
		/// </summary>
		private DrawnChampion yourChamp;

		private DrawnChampion opponentChamp;

		/// <summary>
		/// Ease curve set in Start and used by every move and fade below.
		/// </summary>
		private AnimationCurve defEase;

		private bool isFirst;

		private static System.Action acl;

		/// <summary>
		/// Uses the given subscene, or else looks up the BattleStageSubScene component on the
		/// current subscene. If that lookup throws, the exception is only logged and subScene keeps
		/// its old value.
		/// </summary>
		public void SetSS(BattleStageSubScene ss = null)
		{
			if (ss != null)
			{
				this.widgets.subScene = ss;
			}
			else
			{
				try
				{
					this.widgets.subScene = MonoBehaviourSingleton<SubSceneManager>.Instance.currentSubScene.GetComponent<BattleStageSubScene>();
				}
				catch (Exception message)
				{
					Debug.LogError(message);
				}
			}
		}

		public void Start()
		{
			this.widgets.boxWidgets = MonoBehaviourSingleton<BoxController>.Instance.widgets;
			// Start must run before Play, or the tweens get no ease curve.
			this.defEase = MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1;
		}

		public void SetChampions(BattleStagePlayer yourChamp, BattleStagePlayer opponentChamp, bool isFirst)
		{
			// The label writes below go through subScene, so it is resolved first.
			if (this.widgets.subScene == null)
			{
				this.SetSS(null);
			}
			this.yourChamp = yourChamp.champion;
			this.opponentChamp = opponentChamp.champion;
			this.isFirst = isFirst;
			// Puts each champion under its init anchor. Zeroing the local rotation makes each
			// champion take the anchor's orientation.
			GameUtil.PutInto(yourChamp.champion.gameObject, this.widgets.yourChampInit, false);
			GameUtil.PutInto(opponentChamp.champion.gameObject, this.widgets.opponentChampInit, false);
			yourChamp.champion.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			opponentChamp.champion.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			this.widgets.ssWidgets.yChampName.text = yourChamp.champion.championInfo.name;
			this.widgets.ssWidgets.oChampName.text = opponentChamp.champion.championInfo.name;
			this.widgets.ssWidgets.yChampFactionLabel.text = GameWord.Faction(yourChamp.champion.championInfo.faction, UpperType.None);
			this.widgets.ssWidgets.oChampFactionLabel.text = GameWord.Faction(opponentChamp.champion.championInfo.faction, UpperType.None);
			this.widgets.ssWidgets.yUserName.text = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.userName;
			// If the opponent player's name is null or empty, the opponent's champion name is
			// shown in the user-name label instead.
			if (opponentChamp.name == string.Empty || opponentChamp.name == null)
			{
				this.widgets.ssWidgets.oUserName.text = opponentChamp.champion.championInfo.name;
			}
			else
			{
				this.widgets.ssWidgets.oUserName.text = opponentChamp.name;
			}
		}

		public void Play(System.Action callback)
		{
			if (this.widgets.subScene == null)
			{
				this.SetSS(null);
			}
			// This line reads ssWidgets after the subscene check above.
			this.widgets.ssWidgets.cardDetailPanel_R.gameObject.SetActive(false);
			this.endAct_Play = callback;
			// The champions are added to the lit objects before the main light dims over 0.5 s, so
			// they stay bright while the rest of the scene darkens.
			LightManager.AddPointUpObject(this.yourChamp.gameObject);
			LightManager.AddPointUpObject(this.opponentChamp.gameObject);
			LightManager.ChangeMainBrightness(LightManager.DefaultDarkBrightness, 0.5f);
			MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB23_Battle_Opening_D_Dark, SePlayType.Once);
			TweenAlpha.Begin(this.widgets.ssWidgets.effectLightSprite.gameObject, 0.5f, 0.196f);
			// Reparenting under the stage's character transform is what makes the moveLocal
			// targets in Play_4 relative to that transform.
			this.yourChamp.transform.parent = this.widgets.battleStage.widgets.character.transform;
			this.opponentChamp.transform.parent = this.widgets.battleStage.widgets.character.transform;
			// The 0.5 s delay matches the dim and fade durations above, so Play_2 begins once the
			// scene is dark.
			LeanTween.delayedCall(0.5f, delegate
			{
				this.Play_2();
			});
		}

		private void Play_2()
		{
			// Each champion is snapped to its start anchor in world space, then tweened to its end
			// anchor over 0.5 s.
			this.yourChamp.gameObject.transform.position = this.widgets.yourChampStart.transform.position;
			this.opponentChamp.gameObject.transform.position = this.widgets.opponentChampStart.transform.position;
			MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB24_Battle_Opening_E_Slide, SePlayType.Once);
			LeanTween.move(this.yourChamp.gameObject, this.widgets.yourChampEnd.transform.position, 0.5f).setEase(this.defEase);
			LeanTween.move(this.opponentChamp.gameObject, this.widgets.opponentChampEnd.transform.position, 0.5f).setEase(this.defEase);
			// Times are relative to the start of Play_2. The labels fade in at 0.5 s as the slide
			// ends, and the VS sprite fades in at 1 s and is fully shown at 1.5 s. Play_3 starts
			// at 4 s, so the VS stays fully visible for 2.5 s.
			LeanTween.delayedCall(0.5f, delegate
			{
				TweenAlpha.Begin(this.widgets.ssWidgets.yChampNameLabel.gameObject, 0.5f, 1f).animationCurve = this.defEase;
				TweenAlpha.Begin(this.widgets.ssWidgets.oChampNameLabel.gameObject, 0.5f, 1f).animationCurve = this.defEase;
				TweenAlpha.Begin(this.widgets.ssWidgets.yChampFactionLabel.gameObject, 0.5f, 1f).animationCurve = this.defEase;
				TweenAlpha.Begin(this.widgets.ssWidgets.oChampFactionLabel.gameObject, 0.5f, 1f).animationCurve = this.defEase;
			});
			LeanTween.delayedCall(1f, delegate
			{
				MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB25_Battle_Opening_F_VS, SePlayType.Once);
				TweenAlpha.Begin(this.widgets.ssWidgets.vsSprite.gameObject, 0.5f, 1f).animationCurve = this.defEase;
			});
			LeanTween.delayedCall(4f, delegate
			{
				this.Play_3();
			});
		}

		private void Play_3()
		{
			// The VS sprite fades out first. 0.5 s later the labels fade and the brightness and
			// light sprite reset. Both fades are done by 1 s, so Play_4 at 1.5 s leaves a 0.5 s
			// pause.
			TweenAlpha.Begin(this.widgets.ssWidgets.vsSprite.gameObject, 0.5f, 0f).animationCurve = this.defEase;
			LeanTween.delayedCall(0.5f, delegate
			{
				TweenAlpha.Begin(this.widgets.ssWidgets.yChampNameLabel.gameObject, 0.5f, 0f).animationCurve = this.defEase;
				TweenAlpha.Begin(this.widgets.ssWidgets.oChampNameLabel.gameObject, 0.5f, 0f).animationCurve = this.defEase;
				TweenAlpha.Begin(this.widgets.ssWidgets.yChampFactionLabel.gameObject, 0.5f, 0f).animationCurve = this.defEase;
				TweenAlpha.Begin(this.widgets.ssWidgets.oChampFactionLabel.gameObject, 0.5f, 0f).animationCurve = this.defEase;
				LightManager.ResetAllBrightness(0.5f);
				TweenAlpha.Begin(this.widgets.ssWidgets.effectLightSprite.gameObject, 0.5f, 0f);
				MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB23_Battle_Opening_D_Dark, SePlayType.Once);
			});
			LeanTween.delayedCall(1.5f, delegate
			{
				this.Play_4();
			});
		}

		private void Play_4()
		{
			// Moves both champions over 1 s to their PermanentPositionDefs places and turns them
			// to 90 and -90 degrees about Y. Play_5 follows at 1.2 s, just after these tweens end.
			LeanTween.moveLocal(this.yourChamp.gameObject, PermanentPositionDefs.YourChampionPos, 1f).setEase(this.defEase);
			LeanTween.rotateLocal(this.yourChamp.gameObject, new Vector3(0f, 90f, 0f), 1f).setEase(this.defEase);
			LeanTween.moveLocal(this.opponentChamp.gameObject, PermanentPositionDefs.OpponentChampionPos, 1f).setEase(this.defEase);
			LeanTween.rotateLocal(this.opponentChamp.gameObject, new Vector3(0f, -90f, 0f), 1f).setEase(this.defEase);
			LeanTween.delayedCall(1.2f, delegate
			{
				this.Play_5();
			});
		}

		private void Play_5()
		{
			// The time board slides in over 0.5 s. The counter sound is loaded before
			// PlayDirectFirst runs at 0.5 s, looping sound stops at 3 s, and the turn label
			// appears at 4 s.
			LeanTween.move(this.widgets.timeBoard.gameObject, this.widgets.timeBoardPos.transform.position, 0.5f).setEase(this.defEase);
			MonoBehaviourSingleton<SoundManager>.Instance.CoLoadSE(SePattern.GLB05_Counter, false);
			LeanTween.delayedCall(0.5f, delegate
			{
				this.widgets.timeBoard.PlayDirectFirst(this.isFirst);
			});
			LeanTween.delayedCall(3f, delegate
			{
				MonoBehaviourSingleton<SoundManager>.Instance.SeLoopStop();
				MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB11_Counter_Stop, SePlayType.Once);
			});
			LeanTween.delayedCall(4f, delegate
			{
				// isFirst true gives "YOU GO FIRST."; false gives the opponent text.
				this.widgets.ssWidgets.playTurnLabel.text = ((!this.isFirst) ? "OPPONENT GOES FIRST." : "YOU GO FIRST.");
				this.widgets.ssWidgets.playTurnSprite.gameObject.SetActive(true);
				MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB13_Counter_Flashes, SePlayType.Once);
			});
			LeanTween.delayedCall(6f, delegate
			{
				this.Play_6();
			});
		}

		private void Play_6()
		{
			// Sends the time board back with ChangePosition(false) and hides the turn sprite
			// before the sequence hands control back.
			this.widgets.timeBoard.ChangePosition(false);
			this.widgets.ssWidgets.playTurnSprite.gameObject.SetActive(false);
			this.EndPlay();
		}

		private void EndPlay()
		{
			// drawWait is cleared before the callback runs. MulliganPanel sets this same flag when
			// it closes.
			this.widgets.subScene.drawWait = false;
			this.endAct_Play();
		}

		/// <summary>
		/// Anchors placed in the scene. The three derived properties need subScene to be non-null.
		/// </summary>
		[Serializable]
		public class Widgets
		{
			public BoxController.Widgets boxWidgets;

			public BattleStageSubScene subScene;

			public GameObject yourChampInit;

			public GameObject yourChampStart;

			public GameObject yourChampEnd;

			public GameObject opponentChampInit;

			public GameObject opponentChampStart;

			public GameObject opponentChampEnd;

			public GameObject timeBoardPos;

			public BattleStageSubScene.Widgets ssWidgets
			{
				get
				{
					return this.subScene.widgets;
				}
			}

			public BattleStage battleStage
			{
				get
				{
					return this.subScene.scene;
				}
			}

			public TimeBoardController timeBoard
			{
				get
				{
					return this.battleStage.widgets.timeBoard;
				}
			}
		}
	}
}
