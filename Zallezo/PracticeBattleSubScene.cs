/*
 * Deck selection screen for practice battles. It registers itself as the battle menu to return to
 * and shows a first-visit dialog once. It hides the footer and fills the deck list. Choosing
 * writes the selected deck into the shared battle info as a Practice battle and moves to the
 * opponent choice screen; no matching request is sent from here.
 */
using UnityEngine;
using Zallezo.ProtocolService;

namespace Zallezo
{
	public class PracticeBattleSubScene : SubScene
	{
		public GameObject MatchingPanel;               // マッチングしてる最中に表示されるパネル
		public UISprite NowFindingSprite; 				// NowFinding anim
		
		public DeckListPanel deckListPanel;

		private bool isFinding; 						// 探してる最中のフラグ
		private MatchingWorker mWorker;
		private float timer = 0f;
		public int userDeckCount = 5;



		public override void Awake ()
		{
			mWorker = gameObject.GetComponent<MatchingWorker> ();
		}

		public override void Start ()
		{
			base.Start ();
			MonoBehaviourSingleton<SubSceneManager>.Instance.returnBattleMenuSubSceneType = SSType.PracticeBattle;
			MonoBehaviourSingleton<SoundManager>.Instance.PlayLoopBGM (BgmPlayType.NormalMain);
			BattleInfo b = MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo;
			if(!PlayerPrefs.HasKey(PPKey.VisitPractice))
			{
				PlayerPrefs.SetInt(PPKey.VisitPractice,1);
				DialogBelt.Create(ClientTextDefs.VisitPractice,null,"OK");
			}

			// Coming back from the deck editor, the list is built here and StartUI only animates
			// it; from any other screen StartUI builds and animates it.
			if(MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType == SSType.DeckSelectForEdit)
			{
				deckListPanel.InitListByApplicationModel();
			}

			// The footer is hidden on every Start of this screen.
			MonoBehaviourSingleton<FooterController>.Instance.isVisible = false;

		}
		public override void StartUI ()
		{
			base.StartUI ();
			if(MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType == SSType.DeckSelectForEdit)
			{
				deckListPanel.StartAnimation();
			}
			else
			{
				deckListPanel.InitListByApplicationModel();
				deckListPanel.StartAnimation();
			}
		}

		#region Transit アプリケーション遷移

		public void onClickGoMenu()
		{
			
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene( SSType.PlayMenu, 0.5f);
		}

		public void onClickGoDeckEditor(){
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckSelectForEdit ,0.5f);
		}

		#endregion
		#region Buttons ボタン

		public void OnClickChoose()
		{
			// With no deck selected the button does nothing, because SetBattleInfo and the lines
			// below read the deck's fields.
			if(deckListPanel.selectedDeck == null)return;
			SetBattleInfo();
                // These repeat the TempData writes that SetBattleInfo has just made, so the values
                // stored are the same.
                TempData.currentChampionMid = deckListPanel.selectedDeck.champion.championMid;
                TempData.currentChampionLevel = 0;
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.PracticeChoose ,0.5f);
		}


		#endregion

		/// <summary>
		/// Same shape as the ranked screen's version, but with BattleType.Practice. It needs a
		/// non-null selected deck and clears replay data so earlier replay state is not reused.
		/// </summary>
		public void SetBattleInfo(){
			BattleInfo b = MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo;
			b.isDummy = false;
			b.deckNo = deckListPanel.selectedDeck.deckId;
			b.isCustom = deckListPanel.selectedDeck.isCustom;
			b.isReplay = false;
			b.replayData = null;
			b.battle_type = BattleType.Practice;
			TempData.currentChampionMid = deckListPanel.selectedDeck.champion.championMid;
            TempData.currentChampionLevel = 0;
		}

		private void OnDestroy()
		{
			// バトル中に戻ってきた場合のダイアログの重複対策
			if(MonoBehaviourSingleton<DialogManager>.Instance != null)
			{
				MonoBehaviourSingleton<DialogManager>.Instance.Complete();
			}
			
		}
		
	}
}
