using UnityEngine;
using System.Collections.Generic;
using Zallezo.ProtocolService;

namespace Zallezo
{
	/// <summary>
	/// The gambit stage screen (SSType.GamBit): the stages of one gambit mode from GambitList. A stage
	/// button (TutorialParam) pushes the picked stage's values here when it is clicked; Start matches
	/// that stage's battle as a Gambit battle through the MatchingWorker on this GameObject, and the
	/// stage's stamina (Insight) is taken when the match is made.
	/// </summary>
	public class GamBitSubScene : SubScene
	{
		public TutorialButtonFactory factory;
		public UILabel commentLabel;
		public UILabel staminaLabel;
		/// <summary>
		/// The mode whose stages are listed and played.
		/// </summary>
		public GambitMode mode = GambitMode.Novice;

		public int stamina;
		public string comment;
		public string stageName;

		private MatchingWorker mWorker;
		private List<GambitInfo> gambitList = new List<GambitInfo>();
		// -1 means nothing is picked; OnClickStart ignores clicks while it holds.
		private int _currentStageNumber = -1;

		/// <summary>
		/// Picking a stage (1-based into the list) highlights it and shows the comment and stamina
		/// that its button set just before.
		/// </summary>
		public int currentStageNumber
		{
			set
			{
				_currentStageNumber = value;
				factory.ChangeStageSprite(value);
				commentLabel.text = comment;
				staminaLabel.text = stamina.ToString();
			}
			get { return _currentStageNumber; }
		}

		public override void Awake()
		{
			mWorker = gameObject.GetComponent<MatchingWorker>();
			factory.SetWoker(mWorker);
		}

		public override void Start()
		{
			base.Start();
			MonoBehaviourSingleton<SoundManager>.Instance.PlayLoopBGM(BgmPlayType.NormalMain);
			// The intro dialog is shown only on the first visit.
			if(!PlayerPrefs.HasKey(PPKey.VisitGambit))
			{
				PlayerPrefs.SetInt(PPKey.VisitGambit, 1);
				DialogBelt.Create(ClientTextDefs.VisitGambit, null, "OK");
			}
			GetListRequest();
		}

		void GetListRequest()
		{
			LoadingCircle.Play(true);
			var service = new TutorialService();
			service.request.userId = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.userId;
			service.request.mode = (int)mode;
			service.onReceiveResponse += this.OnReceiveResponse;
			service.onReceiveResponseError += this.OnReceiveResponseError;
			ProtocolManager.Request(service);
		}

		public void OnReceiveResponse(ProtocolServiceBase service)
		{
			if(service.responseObject is TutorialService.Response)
			{
				LoadingCircle.Stop(true);
				TutorialService.Response response = (TutorialService.Response)service.responseObject;
				foreach(GambitInfo item in response.gambitInfoList)
				{
					gambitList.Add(item);
					factory.CreateTutorialObject(gambitList.Count, item.clearFlag, item.comment, null, this, item.stamina, item.name);
				}
			}
			else if(service.responseObject is StaminaReciverService.Response)
			{
				// One stamina item is used up for the recovered stamina.
				LoadingCircle.Stop(true);
				MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo = ((StaminaReciverService.Response)service.responseObject).userInfo;
				MonoBehaviourSingleton<ApplicationModel>.Instance.SetItem((int)ItemType.Stamina, -1);
				MonoBehaviourSingleton<FooterController>.Instance.FooterUpdate();
			}
		}

		public void OnReceiveResponseError(ProtocolServiceBase service)
		{
			LoadingCircle.Stop(true);
			Debug.Log("OnReceiveResponseError");
		}

		public void onClickGoPlayMenu()
		{
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.PlayMenu, 0.5f);
		}

		/// <summary>
		/// A stage that costs more stamina than the user has asks to use a stamina item, or to buy
		/// one when none is held.
		/// </summary>
		public void OnClickStart()
		{
			if(_currentStageNumber == -1)
			{
				return;
			}
			if(stamina > MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.stamina)
			{
				if(MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemNum((int)ItemType.Stamina) > 0)
				{
					DialogLackStamina.Create(OnClickUseStaminaItem, OnClickCloseLackStamina);
				}
				else
				{
					DialogLackStaminaItem.Create(OnClickBuyStaminaItem, OnClickCloseLackStamina);
				}
				return;
			}
			// Input is masked before matching, so further taps cannot start a second request.
			InputMask.enabled = true;
			BattleInfo b = MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo;
			b.battle_type = BattleType.Gambit;
			b.mode = (int)mode;
			b.stageName = stageName;
			MonoBehaviourSingleton<ApplicationModel>.Instance.consumptionStamina = stamina;
			factory.GoTutorial(gambitList[_currentStageNumber - 1].tutorialStage, (int)mode);
		}

		/// <summary>
		/// A match spends the stage's stamina and clears it; a search that timed out or failed leaves
		/// it set, so it is cleared when the screen goes, before a match made elsewhere could take it.
		/// The cached model is used: at quit it may be destroyed first.
		/// </summary>
		void OnDestroy()
		{
			MonoBehaviourSingleton<ApplicationModel>.InstanceNotChecked.consumptionStamina = 0;
		}

		void OnClickUseStaminaItem()
		{
			MonoBehaviourSingleton<DialogManager>.Instance.Complete();
			LoadingCircle.Play(true);
			var service = new StaminaReciverService();
			service.onReceiveResponse += this.OnReceiveResponse;
			service.onReceiveResponseError += this.OnReceiveResponseError;
			ProtocolManager.Request(service);
		}

		void OnClickBuyStaminaItem()
		{
			MonoBehaviourSingleton<DialogManager>.Instance.Complete();
			DialogItemPurchase.Create(ClientTextDefs.ItemPurchase_Insight_Title, ClientTextDefs.ItemPurchase_Insight_Message, "Item", null);
		}

		void OnClickCloseLackStamina()
		{
			MonoBehaviourSingleton<DialogManager>.Instance.Complete();
		}
	}
}
