/*
 * Shows the end-of-battle result panel. Show stores the server response, removes the losing
 * champion from the 3D stage and schedules the result sound. After 3 s it opens either the regular
 * result or the gambit layout, which tutorial battles also use. Each layout reveals a win or lose
 * container 0.7 s later and fades the panel in. The OK handlers hand over to the quest-clear
 * dialog when quests were cleared, otherwise close the battle once after 0.6 s. Hiding a gambit
 * panel restores the regular widget defaults through ResetPanelActive.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zallezo.ProtocolService;

namespace Zallezo
{
	public class BattleFinishPanel : MonoBehaviourExtends
	{
		[HideInInspector]
		public BattleStage scene;

		[System.Serializable]
		public class Widgets
		{
			public GameObject aspiroiObject;
			public GameObject winContainer;
			public GameObject loseContainer;
			public UILabel    aspiroiNameLabel;

			public GameObject countDataContainer;
			public UILabel    winCountLabel;
			public UILabel    loseCountLabel;
			public UILabel    ratingLabel;
			public UILabel    changeRatingLabel;

			public GameObject victorySprite;
			public UIWidget   kosUI;

			public GameObject winPanel;
			public GameObject questPanel;

			public GameObject bases;
			public GameObject QuestBases;

			public GameObject Button;
			public GameObject QuestItems;
			public GameObject itemEfect;

			public GameObject gambitOkButton;
			public GameObject gambitWinButton;
			public GameObject gambitLoseButton;

			public GameObject gambitWinContainer;
			public GameObject gambitLoseContainer;

			public GameObject detailWgt;
			public GameObject gambitDetailWgt;


			public UILabel gambitModeLabel;
			public UILabel gambitStageNameLabel;
			public UILabel gambitStageCommonLabel;
		}
		public Widgets wgt;

		/// <summary>
		/// uiList is tweened in when the panel opens and skipped when empty. uiItemList is tweened
		/// when quest items appear.
		/// </summary>
		public List<RectTweenInfo> uiList = new List<RectTweenInfo>();
		public List<RectTweenInfo> uiItemList = new List<RectTweenInfo>();

		/// <summary>
		/// Guards the OK handlers against repeated taps. It is reset to false whenever result
		/// contents are shown.
		/// </summary>
		private bool isOkClick = false;

		/// <summary>
		/// Written by modeSet. Modes it does not map leave the previous value.
		/// </summary>
		private string stageMode;

		private GameObject gambitReturnButton;

		[Serializable]
		public class ColorSet {
			public Color lose;
			public Color win;
		}
		public ColorSet colorSet;

		private bool isItemActivy =false;

		public UITexture championImage;

		/// <summary>
		/// Compared with the cleared-quest count. While it is 0, any non-empty list sends OK to the
		/// quest dialog.
		/// </summary>
		private int onClickCount = 0;

		/// <summary>
		/// Set by Show. All later display and click handlers read it.
		/// </summary>
		private ProtocolService.BattleFinishService.Response _response;


		public void SetSceneWorker( BattleStage scene )
		{
			this.scene = scene;
		}
		public void SetPanelActive(bool b)
		{
			// Opening stops the time board, fades in over 0.5 s and loads the champion image by
			// mid.
			if( b ) {
				gameObject.SetActive( true );
				scene.widgets.timeBoard.BattleFinish();
				TweenAlpha.Begin( gameObject, 0.5f, 1.0f );

				SetImage(scene.you.champion.championInfo.mid);

				if (uiList.Count > 0)
				{
					MonoBehaviourSingleton<UITweenManager>.Instance.StandardRectTweenIn(uiList);
				}
			}
			else {
				if (uiList.Count > 0)
				{
					MonoBehaviourSingleton<UITweenManager>.Instance.StandardRectTweenOut();
				}
				TweenAlpha.Begin( gameObject, 0.3f, 0.0f );
				// The 0.4 s delay outlasts the 0.3 s fade before deactivating. Gambit battles also
				// restore widget defaults here.
				LeanTween.delayedCall( 0.4f, ()=>{
					if(scene.binfo.battle_type == BattleType.Gambit)
					{
						ResetPanelActive();
					}
					gameObject.SetActive( false );
				});
			}
		}
		protected virtual void SetImage(int mid)
		{
			var bundle = MonoBehaviourSingleton<AssetsBundleObj>.Instance;

			// For example, mid 1005 gives "Image/card/card_1005". The bundle load receives this
			// gameObject.
			string pass = "Image/card/card_" + mid;
			bundle.LoadTextureBundle (pass, gameObject);
		}

		protected void SetImage(Texture2D texture)
		{
			championImage.mainTexture = texture;
		}

		public void SetQuestClearPanelActive(bool b, QuestInfo quest = null)
		{
			// At 0.3 s the layout switches from the win bases to the quest bases. At 0.7 s the
			// quest items appear and tween in.
			LeanTween.delayedCall(0.3f, ()=> {
				wgt.QuestBases.SetActive(true); // Questの土台
				wgt.bases.SetActive(false); // Bases_LoseのBaseでどっちも使っているのでとりあえず無効
				wgt.winPanel.SetActive(false); // Win
				wgt.questPanel.SetActive(true); // Quest
				wgt.victorySprite.SetActive(false); // Win
				wgt.kosUI.gameObject.SetActive(false); // Win
				
				wgt.Button.SetActive(true); // Win
			});

			LeanTween.delayedCall(0.7f, ()=> {
				wgt.QuestItems.SetActive(true);
				if (uiItemList.Count > 0)
				{
					MonoBehaviourSingleton<UITweenManager>.Instance.StandardRectTweenIn(uiItemList);
				}
			});
		}

		void Update(){
			// Spins the item effect 30 degrees per second about z while it is active.
			if(wgt.itemEfect.gameObject.activeSelf){
				wgt.itemEfect.gameObject.transform.Rotate(0,0,-(Time.deltaTime * 30));
			}
		}
		
		public void ClosePanel()
		{
			SetPanelActive( false );
		}

		public void Show(ProtocolService.BattleFinishService.Response response)
		{
			_response = response;

			// winFlag 1 removes the opponent's champion, and any other value removes your own.
			if (_response.winFlag == 1)
			{
				// 自分の勝ち
				scene.stage3D.RemoveCreature(scene.opponent.champion);
			}
			else
			{
				// 自分の負け
				scene.stage3D.RemoveCreature(scene.you.champion);
			}

			PlayFinishSound();

			// Tutorial is checked first, so tutorial battles use the gambit layout with all three
			// gambit buttons hidden. Other non-gambit battles hide those buttons and use the
			// regular layout. Gambit battles hide only the regular Button.
			if( scene.binfo.tutorialFlag == 1 ) {
				wgt.gambitOkButton.SetActive(false);
				wgt.gambitWinButton.SetActive(false);
				wgt.gambitLoseButton.SetActive(false);
				LeanTween.delayedCall(3f, ShowGambitFinishContents);
			}else if( scene.binfo.battle_type != BattleType.Gambit) {
				wgt.gambitOkButton.SetActive(false);
				wgt.gambitWinButton.SetActive(false);
				wgt.gambitLoseButton.SetActive(false);
				LeanTween.delayedCall(3f, ShowFinishContents);
			}else {
				wgt.Button.SetActive(false);
				LeanTween.delayedCall(3f, ShowGambitFinishContents);
			}
		}

		public void ShowFinishContents()
		{

			scene.widgets.ssWidgets.OpponentName.gameObject.SetActive( false );
			scene.widgets.ssWidgets.YouName.gameObject.SetActive( false );

			// One container is hidden at once, and the other is shown and animated 0.7 s later.
			if (_response.winFlag == 1)
			{
				// 自分の勝ち
				wgt.loseContainer.SetActive(false);
				championImage.color = colorSet.win;

				LeanTween.delayedCall(0.7f, ()=> {
					wgt.winContainer.SetActive(true);
					wgt.winContainer.GetComponent<Animator>().Play("BattleWin");
				});

			}
			else
			{
				// 自分の負け
				wgt.winContainer.SetActive(false);
				championImage.color = colorSet.lose;

				LeanTween.delayedCall(0.7f, ()=> {
					wgt.loseContainer.SetActive(true);
					wgt.loseContainer.GetComponent<Animator>().Play("BattleLose");
				});
			}

			wgt.aspiroiNameLabel.text    = scene.you.champion.name;

			// Only normal matches show counts and rating. Both branches store the returned
			// userInfo in ApplicationModel. Rating 1520 after 1500 shows "(20)", and a loss to
			// 1485 shows "(-15)".
			if (scene.binfo.battle_type != BattleType.NormalMatch ) {
				wgt.winCountLabel.text       = "-";
				wgt.loseCountLabel.text      = "-";
				wgt.ratingLabel.text         = "-";
				MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo = _response.userInfo;
				wgt.changeRatingLabel.text   = "(-)";

			}
			else {
				wgt.winCountLabel.text       = _response.userInfo.winCount.ToString();
				wgt.loseCountLabel.text      = _response.userInfo.loseCount.ToString();
				wgt.ratingLabel.text         = _response.userInfo.rating.ToString();
				MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo = _response.userInfo;
				wgt.changeRatingLabel.text   = "(" + (_response.userInfo.rating - _response.beforeRating).ToString() + ")";
			}

			isOkClick = false;

			SetPanelActive(true);
		}

		public void OnClickOK()
		{
			// questClear
			if(onClickCount < _response.clearQuestList.Length ) {
				// Quest報酬ダイアログを表示
				SetPanelActive(false);

				DialogQuestClear.Create( _response.clearQuestList, scene.CloseBattle );
				return;
			}

			// The first tap schedules CloseBattle after 0.6 s, hides the panel and resets the
			// stored battle type to None. Later taps do nothing.
			if(!isOkClick)
			{
				// ReturnChempionSelectは0.6秒
				LeanTween.delayedCall(0.6f, scene.CloseBattle);
				// スヌーズ防止フラグを立てる
				isOkClick = true;
				// とりあえずパネルを閉じとく
				SetPanelActive( false );
				MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo.battle_type = BattleType.None;
			}
		}

		public void OnClickGambitHeBotton()
		{
			// questClear
			if(onClickCount < _response.clearQuestList.Length ) {
				SetPanelActive(false);
				DialogQuestClear.Create( _response.clearQuestList, scene.CloseBattle );
				return;
			}

			if(!isOkClick)
			{
				scene.binfo.gambitHeBotton = true;
				// ReturnChempionSelectは0.6秒
				LeanTween.delayedCall(0.6f, scene.CloseBattle);
				// スヌーズ防止フラグを立てる
				isOkClick = true;
				// とりあえずパネルを閉じとく
				SetPanelActive( false );
				MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo.battle_type = BattleType.None;
			}
		}

		public void SetAspiroi(GameObject aspiroi)
		{
			// A copy is parented under aspiroiObject and its local rotation reset to identity.
			GameObject instantiatedChar = Instantiate( aspiroi ) as GameObject;
			GameUtil.PutInto( instantiatedChar, wgt.aspiroiObject, true );
			instantiatedChar.transform.localRotation = Quaternion.Euler(0, 0, 0); // 向きを変える
			
		}

		// テスト
		[ContextMenu("Test")]
		public void Test()
		{
			wgt.winContainer.SetActive(true);
			wgt.loseContainer.SetActive(false);
			wgt.winContainer.GetComponent<Animator>().Play("BattleWin");

			// After 1.26 s the parent of the count container plays ResultBase.
			LeanTween.delayedCall(1.26f, ()=> {
				wgt.countDataContainer.transform.parent.gameObject.GetComponent<Animator>().Play("ResultBase");
			});
		}

		public void ShowGambitFinishContents()
		{

			// Swaps the regular detail widget for the gambit one. ResetPanelActive swaps them
			// back.
			wgt.detailWgt.SetActive(false);
			wgt.gambitDetailWgt.SetActive(true);

			scene.widgets.ssWidgets.OpponentName.gameObject.SetActive( false );
			scene.widgets.ssWidgets.YouName.gameObject.SetActive( false );

			modeSet(scene.binfo.mode);
			wgt.gambitModeLabel.text = stageMode;
			// Appends to the label's current text. For example, "Stage " with tutorialStage 3
			// becomes "Stage 3".
			wgt.gambitStageNameLabel.text += scene.binfo.tutorialStage;

			wgt.gambitStageCommonLabel.text =  scene.binfo.stageName;

			// A win hides the lose button and container, and a loss hides the win ones.
			if (_response.winFlag == 1)
			{
				// 自分の勝ち
				wgt.gambitLoseButton.SetActive(false);
				wgt.gambitLoseContainer.SetActive(false);

				LeanTween.delayedCall(0.7f, ()=> {
					wgt.gambitWinContainer.SetActive(true);
					wgt.gambitWinContainer.GetComponent<Animator>().Play("BattleWin");
				});

			}
			else
			{
				// 自分の負け
				wgt.gambitWinButton.SetActive(false);
				wgt.gambitWinContainer.SetActive(false);

				LeanTween.delayedCall(0.7f, ()=> {
					wgt.gambitLoseContainer.SetActive(true);
					wgt.gambitLoseContainer.GetComponent<Animator>().Play("BattleLose");
				});
			}

			isOkClick = false;

			SetGambitPanelActive(true);
		}

		/// <summary>
		/// Like SetPanelActive, but without loading the champion image or tweening out. Hiding
		/// always restores widget defaults after 0.4 s.
		/// </summary>
		public void SetGambitPanelActive(bool b)
		{
			if( b ) {
				gameObject.SetActive( true );
				scene.widgets.timeBoard.BattleFinish();
				TweenAlpha.Begin( gameObject, 0.5f, 1.0f );

				if (uiList.Count > 0)
				{
					MonoBehaviourSingleton<UITweenManager>.Instance.StandardRectTweenIn(uiList);
				}
			}
			else {
				TweenAlpha.Begin( gameObject, 0.3f, 0.0f );
				LeanTween.delayedCall( 0.4f, ()=>{
					ResetPanelActive();
					gameObject.SetActive( false );
				});

			}
		}

		private void ResetPanelActive()
		{
			// Restores the defaults for the next display: all buttons on, regular detail on,
			// gambit detail off.
			wgt.Button.SetActive(true);
			wgt.gambitOkButton.SetActive(true);
			wgt.gambitWinButton.SetActive(true);
			wgt.gambitLoseButton.SetActive(true);
			
			wgt.detailWgt.SetActive(true);
			wgt.gambitDetailWgt.SetActive(false);

		}


		private void modeSet(int mode)
		{
			// Mode 2, 3, 4 and 99 map to labels. Any other value leaves stageMode unchanged, which
			// is null if it was never set.
			if(mode == 2)
			{stageMode = "NOVICE";}
			if(mode == 3)
			{stageMode = "Adept";}
			if(mode == 4)
			{stageMode = "Master";}
			if(mode == 99)
			{stageMode = "Tutorial";}

		}

		private void PlayFinishSound()
		{
			// The 3 s delay matches the content delay in Show. The victory or lose effect plays,
			// the BGM is quieted with argument 10, and the battle-end loop starts.
			LeanTween.delayedCall( 3f, ()=> {
				if (_response.winFlag == 1)
				{
					MonoBehaviourSingleton<SoundManager>.Instance.PlaySE( SePattern.GLM05_Victory, SePlayType.Once );
					MonoBehaviourSingleton<SoundManager>.Instance.MakeQuietBGM( 10.0f );
					MonoBehaviourSingleton<SoundManager>.Instance.PlayLoopBGM( BgmPlayType.BattleEnd );
				}
				else
				{
					MonoBehaviourSingleton<SoundManager>.Instance.PlaySE( SePattern.GLM04_Lose, SePlayType.Once );
					MonoBehaviourSingleton<SoundManager>.Instance.MakeQuietBGM( 10.0f );
					MonoBehaviourSingleton<SoundManager>.Instance.PlayLoopBGM( BgmPlayType.BattleEnd );
				}
			});
		}
	}
}
