using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// Deck selection screen for the duel, matching by the device's location. Start asks the
	/// GPSMatchingWorker on the same GameObject for the location; once it is known the worker
	/// searches (FindingOn opens the waiting dialog), offers the found enemy to accept or reject
	/// (rejecting calls OnClickCancel) and opens the battle.
	/// </summary>
	public class DuelSubScene : SubScene
	{
		private GPSMatchingWorker mWorker;

		public DeckListPanel deckListPanel;
		public UILabel Rating;

		public override void Awake()
		{
			mWorker = gameObject.GetComponent<GPSMatchingWorker>();
		}

		public override void Start()
		{
			base.Start();
			// The deck editor comes back here.
			MonoBehaviourSingleton<SubSceneManager>.Instance.returnBattleMenuSubSceneType = SSType.Duel;
			MonoBehaviourSingleton<SoundManager>.Instance.PlayLoopBGM(BgmPlayType.NormalMain);
			Rating.text = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.rating.ToString();
			// The intro dialog is shown only on the first visit.
			if(!PlayerPrefs.HasKey(PPKey.VisitDuel))
			{
				PlayerPrefs.SetInt(PPKey.VisitDuel, 1);
				DialogBelt.Create(ClientTextDefs.VisitDuel, null, "OK");
			}
		}

		public override void StartUI()
		{
			base.StartUI();
			deckListPanel.InitListByApplicationModel();
			deckListPanel.StartAnimation();
		}

		public void onClickGoMenu()
		{
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.PlayMenu, 0.5f);
		}

		public void onClickGoDeckEditor()
		{
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckSelectForEdit, 0.5f);
		}

		/// <summary>
		/// The location lookup runs first; the search is sent only once it is known, so without a
		/// location no search starts.
		/// </summary>
		public void OnClickStart()
		{
			if(deckListPanel.selectedDeck == null)return;
			SetBattleInfo();
			mWorker.GetLocationInfo();
			Analytics.SendMatchSearchStart();
			mWorker.matchingComplete = false;
			mWorker.workMatchingWait = mWorker.WorkMatchingWait(OnClickCancel);
			mWorker.StartCoroutine(mWorker.workMatchingWait);
		}

		public void FindingOn()
		{
			mWorker.waitingWithButton = DialogWaitingWithButton.Create(OnClickCancel, "NOW FINDING...");
		}

		public void OnClickCancel()
		{
			mWorker.matchingComplete = true;
			mWorker.CancelMatching();
			MonoBehaviourSingleton<DialogManager>.Instance.Complete();
		}

		/// <summary>
		/// Copies the selected deck into the shared battle info before the search.
		/// </summary>
		public void SetBattleInfo()
		{
			BattleInfo b = MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo;
			b.isDummy = false;
			b.deckNo = deckListPanel.selectedDeck.deckId;
			b.isCustom = deckListPanel.selectedDeck.isCustom;
			b.isReplay = false;
			b.replayData = null;
			b.battle_type = BattleType.GPSMatch;
			TempData.currentChampionMid = deckListPanel.selectedDeck.champion.championMid;
			TempData.currentChampionLevel = 0;
		}

		void OnDestroy()
		{
			if(MonoBehaviourSingleton<DialogManager>.Instance != null)
			{
				MonoBehaviourSingleton<DialogManager>.Instance.Complete();
			}
		}
	}
}
