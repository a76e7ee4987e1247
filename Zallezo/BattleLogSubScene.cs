/*
 * Shows the player's battle record. Init requests the battle log list, and on success the
 * response's faction and champion usage lists go to battlelogManager while the returned user's id,
 * name, rating and win/loss counts fill the labels. A loading circle spins from the request until
 * the success or the error callback stops it. The menu buttons switch to other sub scenes with a
 * 0.5 second transition.
 */
using UnityEngine;
using System;
using Zallezo.ProtocolService;


namespace Zallezo
{
    public class BattleLogSubScene : SubScene
    {
        public BattleLogManager battlelogManager;

		public UILabel UserID;
		public UILabel Name;
		public UILabel rating;
		public UILabel Gamenum;
		public UILabel Wins;
		public UILabel Loses;
		public UILabel WinsGame;

		private UserInfo userInfo;




		public override void Start()
		{
			base.Start();
		}

        public override void Init()
        {
            main.SetHeaderActive(true);

			// Init requests the log of the user held in ApplicationModel.
			var my_info = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo;

			GetListRequest (my_info.userId);

            base.Init();
        }

		public void GetListRequest(int UserID = 0){

			LoadingCircle.Play ();

			BattleLogListService service = new BattleLogListService();
			service.request.userId = UserID;
			service.onReceiveResponse += OnReceiveResponse;
			service.onReceiveResponseError += OnReceiveResponseError;
			ProtocolManager.Request(service);
		}

        public void onClickGoMenu()
        {
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.MainMenu,0.5f, false);
        }
		public void onClickGoReplay()
		{
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.BattleReplay, 0.5f, false);
		}
		public void onClickGoTournamentRecode()
		{
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.TournamentRecode, 0.5f, false);
		}


		/// <summary>
		/// リスト取得正常終了
		/// </summary>
		/// <param name="service">Service.</param>
		public void OnReceiveResponse(ProtocolServiceBase service)
		{

			// A response object of any other type is ignored.
			if (service.responseObject is BattleLogListService.Response)
			{
				var response = (BattleLogListService.Response)service.responseObject;

				this.userInfo = response.userInfo;

				//ファクションとチャンピオンの使用量をセット
				this.battlelogManager.Init(response.factionInfoList, response.championInfoList);
				//ユーザーの情報をセット
				this.DrawUserInfo ();
				LoadingCircle.Stop ();
			}
		}


		/// <summary>
		/// ユーザー情報をセットする
		/// </summary>
		private void DrawUserInfo(){
		
			UserID.text = this.userInfo.userId.ToString ();
			Name.text = this.userInfo.userName;
			rating.text = this.userInfo.rating.ToString ();

			int games = this.userInfo.winCount + this.userInfo.loseCount;
			Gamenum.text = games.ToString();
			Wins.text = this.userInfo.winCount.ToString();
			Loses.text = this.userInfo.loseCount.ToString();

			// Converting to double before dividing avoids integer division; for 2 wins in 3 games,
			// 2/3*100 is 66.67, which rounds to one decimal as 66.7 and is shown as (66.7%).
			double temp = this.userInfo.winCount;
			temp =  temp / (double)games;
			temp *= 100;
			temp = System.Math.Round( temp, 1, MidpointRounding.AwayFromZero);

			//そもそもゲーム数が０なら表示しない
			if (games == 0) {
				// Fixed text is used here because with no games temp is 0.0/0, which is NaN.
				WinsGame.text = "(0%)";
			} else {
				WinsGame.text = "(" + temp.ToString() + "%)";
			}
		}

		/// <summary>
		/// リスト取得異常終了
		/// </summary>
		/// <param name="service">Service.</param>
		public void OnReceiveResponseError(ProtocolServiceBase service)
		{
			LoadingCircle.Stop ();
			CLog.Log("OnReceiveResponseError");
		}



    }
}
