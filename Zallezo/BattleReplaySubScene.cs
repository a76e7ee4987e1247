/*
 * Replay list screen. StartUI shows the header and requests the replay list while a loading circle
 * plays. A successful response is stored in ApplicationModel.replayInfo and then drawn by
 * replayManager, and either callback stops the circle. Button handlers switch to other sub-scenes,
 * and OnDestroy detaches the handlers from the last service.
 */
using UnityEngine;
using System.Security.Cryptography;
using Zallezo;
using Zallezo.ProtocolService;
using Zallezo.data;

namespace Zallezo
{
public class BattleReplaySubScene : SubScene {
	public BattleReplayManager replayManager;
	private ReplayListService service;

	public override void Init()
	{
		base.Init();

		MonoBehaviourSingleton<SoundManager>.Instance.PlayLoopBGM(BgmPlayType.NormalMain);
	}
	
    public override void StartUI()
    {
		base.StartUI();
		main.SetHeaderActive(true);

		GetListRequest();
	}

	public void GetListRequest(){
		LoadingCircle.Play(true);

		// Each call makes a new service. The field keeps only the latest one, and that is the only
		// one OnDestroy unsubscribes from.
		service = new ReplayListService();
		service.request.allFlag = 0;

		service.onReceiveResponse += OnReceiveResponse;
		service.onReceiveResponseError += OnReceiveResponseError;
		ProtocolManager.Request(service);
	}

	public void OnReceiveResponse(ProtocolServiceBase service)
	{
		// A response of any other type is ignored, and the loading circle keeps playing.
		if (service.responseObject is ReplayListService.Response) 
		{
			ReplayListService.Response v = (ReplayListService.Response)service.responseObject;
			Debug.Log("ProtocolService.ReplayListService.Response result=" + v.result);

			//リプレイリストの受け取り先がApplicationModelの模様
			ApplicationModel.Instance.replayInfo = v.replayInfoList;


			replayManager.DrawReplay();

			LoadingCircle.Stop(true);
		}
	}

	public void OnReceiveResponseError(ProtocolServiceBase service)
	{
		// On error, the circle is stopped and nothing is drawn.
		LoadingCircle.Stop(true);
		Debug.Log("OnReceiveResponseError");
	}

	public void onClickGoLog(){
		MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.BattleLog);
	}

	public void onClickGoReplay(){
		MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.Replay);
	}

	public void onClickGoTournamentRecord(){
		MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.TournamentRecord);
	}

	public void onClickOpenPack(){
		MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.OpenPack);
	}


	public void OnDestroy()
	{
		if (service == null) {
			return;
		}
		service.onReceiveResponse -= OnReceiveResponse;
		service.onReceiveResponseError -= OnReceiveResponseError;
	}
}
}
