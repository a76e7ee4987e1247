/*
 * A test screen that connects to a socket server and sends battle protocol requests built from an
 * editable RequestParams set. Start restores the last saved IP into the input and registers
 * handlers on the shared SocketManager, and OnDestroy removes them. Each request button builds one
 * request object, copies fields from reqParams and sends it wrapped in CommonSocketData with a
 * fixed type number and the user id. A matching notification handled by onParseFinish overwrites
 * the battle id, IP and port, so later requests and reconnects use those values.
 */
using UnityEngine;
using debugging;
using Zallezo;
using Zallezo.data;

namespace Zallezo
{
/* リクエスト用構造体 */
[System.Serializable] 
public class RequestParams
{
	/// <summary>
	/// Defaults used until a matching notification or SetUserId replaces them; both lists stay
	/// empty until InitRequestParam fills them.
	/// </summary>
	public string battle_id = "12345678";
	public int user_id = 1;
	public int pid = 1;
	public int dcid = 1;
	public int historyId = 1;
	public int abilityId = 1;
	public int deck_id = 1;
	public System.Collections.Generic.List<data.TargetInfo> targetInfoList = new System.Collections.Generic.List<data.TargetInfo>();
	public System.Collections.Generic.List<DcidInfo> dcidList = new System.Collections.Generic.List<DcidInfo>();
}

public class SocketTest2SceneWorker : SceneWorker
{
	public RequestParams reqParams;		//リクエスト用構造体
	public string ip = "192.168.1.166";		//サーババラメータ等
	public int port = 8885;					
	private SocketManager soc;				//ソケット
	private float processingTime;
	private string timestr;
	private int size;

	public UILabel ipLabel;
	public UIInput ipInput;
	public UILabel portLabel;
	public UILabel uidLabel;
	public UILabel bidLabel;
	
	private UIWindowManager winMan;

	public override void Start()
	{
		winMan = MonoBehaviourSingleton<UIWindowManager>.Instance;

		//set default ip
		string defaultIP = PlayerPrefs.GetString("socketTest2_IP");
		// An unset key gives an empty string, which leaves the input's own value in place.
		if(defaultIP != string.Empty){
			ipInput.value = defaultIP;
		}

		soc = MonoBehaviourSingleton<SocketManager>.Instance;

		setListeners();
	}

	void OnDestroy()
	{
		// Unity's object check: if the manager is already gone, no listeners are removed.
		if(soc){
			removeListeners();
		}
	}

	/* リスナを登録 */
	private void setListeners(){
		// Removing first keeps a repeated call from adding each handler twice; removing a handler
		// that is not registered has no effect.
		removeListeners();
		soc.onParseFinishHandler += onParseFinish;
		soc.onParseFailHandler += onParseFail;
		soc.onTimeoutHandler += onTimeout;
		soc.onCloseHandler += onConnectionClose;
	}
	
	/* リスナを破棄 */
	private void removeListeners(){
		// 必ず登録解除すること
		soc.onParseFinishHandler -= onParseFinish;
		soc.onParseFailHandler -= onParseFail;
		soc.onTimeoutHandler -= onTimeout;
		soc.onCloseHandler -= onConnectionClose;
	}
	
	public override void Update()
	{
	}
	

	
	/* 接続先を入力して接続 */
	public void SetIPAndConnect(){
		//入力されたIPアドレスを保存
		ip = ipLabel.text;
		// Saved under the same key Start reads, so the next run offers this IP.
		PlayerPrefs.SetString("socketTest2_IP",ip);
		// Convert.ToInt32 throws on non-numeric port text, which stops the call before Connect.
		port = System.Convert.ToInt32(portLabel.text);
		Connect();
	}
	
	/* 接続を開始 */
	public void Connect(){
		// Connect's result picks the label: true shows ip:port connected, and false shows an error
		// plus an alert.
		bool flg = soc.Connect(ip,port);
		if(flg){
			GameObject.Find("labelServer").GetComponent<UILabel>().text = ip+":"+port.ToString() +" connected.";
		}else{
			GameObject.Find("labelServer").GetComponent<UILabel>().text = "Connection Error";
			showAlert("Connect Failed.",UIWindowManager.OpenMode.SOLO_NEW);
		}
	}
	
	/* 接続を切断する */
	public void Disconnect(){
		if(soc){
			soc.Disconnect();
		}
	}
	
	/* 受信パース完了時に呼ばれる */
	void onParseFinish(object data){
		// Unwraps the CommonSocketData envelope so the payload type can be tested directly.
		if(data is CommonSocketData){
			data = ((CommonSocketData)data).data;
		}
		if(data is NtfMatchingResponse){
			NtfMatchingResponse response = data as NtfMatchingResponse;
			reqParams.battle_id = response.battle_id;
			// An empty connect_ip keeps the current ip, but the port is replaced every time.
			if(!string.IsNullOrEmpty(response.connect_ip)){
				ip = response.connect_ip;
			}
			port = response.connect_port;
			
			ipLabel.text = ip;
			portLabel.text = port.ToString();
			bidLabel.text = "battle_id:"+reqParams.battle_id.ToString();
		}
		
		if(data is CommonNotifyResponse){
			CommonNotifyResponse response = data as CommonNotifyResponse;
		}
	}
	
	/* 受信パース失敗時に呼ばれる */
	void onParseFail(string message){
		Logger.Log("[View parse Fail]");
		GameObject.Find("statusLabel").GetComponent<UILabel>().text = "Parse Failed. ";
		showAlert(message,UIWindowManager.OpenMode.SOLO_HOLD);
	}
	
	/* 受信時にタイムアウトした場合に呼ばれる */
	void onTimeout() {
		Logger.Log("[View timeout ]");
		GameObject.Find("statusLabel").GetComponent<UILabel>().text = "Timeout.";
	}
	
	/* コネクションが切断された際に呼ばれる */
	void onConnectionClose(){
		GameObject.Find("labelServer").GetComponent<UILabel>().text = "Connection Close.";
		GameObject.Find("statusLabel").GetComponent<UILabel>().text = "-----------";
		Logger.Log("connection close.");
		
		showAlert("Connection Closed.",UIWindowManager.OpenMode.SOLO_NEW);
	}
	
	void OnApplicationQuit () {
		Debug.Log("application quit");
	}
	
	private void showAlert(string str,UIWindowManager.OpenMode mode = UIWindowManager.OpenMode.SOLO_NEW){
		// Any exception while opening or filling the alert is caught here, so it never propagates
		// into the socket callback that called showAlert.
		lock(this){
			try{
				CommonAlert alert = winMan.showWindow(typeof(CommonAlert),mode).GetComponent<CommonAlert>();
				alert.setText(str);
			}catch(System.Exception){
			}
		}
	}
	
	
	
	/* リクエストパラメータの各項目を入力 UserId変更 */
	public void SetUserId(){
		// int.Parse throws on non-numeric text, leaving user_id unchanged.
		reqParams.user_id = int.Parse(uidLabel.text);
	}

	// デバッグ送信用ボタン押下時に呼ばれる。 送信用ダミーデータクラスを使用
	public void OnSendButtonClick(){
		SampleData request = new SampleData ();		//送信用ダミーデータクラスのインスタンスを作成
		request.name = "[sample data]";
		request.value = 333;
		// The payload is 2000 zero bytes, sent with type 1 and user 1.
		request.data = new byte[2000];
		soc.sendRequest (new CommonSocketData (1, 1, request, true));	//ヘッダにリクエスト種別と、リクエストデータを渡して送信
	}
	/*  対戦データの初期化処理
	 *  共通接続IF.通信基盤.13
	 */
	public void InitRequest(){
		InitRequest request = new InitRequest();//新規
		
		//set params
		request.battle_id = reqParams.battle_id;
		request.user_id = reqParams.user_id;
		request.deck_id = reqParams.deck_id;
		request.system_deck_flag = 1;
		
		// Each request carries its own type number: matching uses 1000, and the battle requests
		// here use numbers from 2000 to 2012.
		soc.sendRequest(new CommonSocketData(2000,reqParams.user_id,request,true));
	}
	/*	マリガンリクエスト
	 * 	共通接続IF.通信基盤.14
	 * */
	public void MulliganRequest(){
		MulliganRequest request = new MulliganRequest();//新規
		
		//set params
		request.battle_id = reqParams.battle_id;
		request.user_id = reqParams.user_id;
		soc.sendRequest(new CommonSocketData(2001,reqParams.user_id,request,true));
	}
	/* スペルカード使用リクエスト
	 * 共通接続IF.通信基盤.15
	 * 
	 * */
	public void SpellRequest(){
		SpellRequest request = new SpellRequest();//新規
		
		//set params
		request.battle_id = reqParams.battle_id;
		request.user_id = reqParams.user_id;
		request.dcid = reqParams.dcid;
		
		soc.sendRequest(new CommonSocketData(2002,reqParams.user_id,request,true));
	}
	/* 攻撃リクエスト
	 * 共通接続IF.通信基盤.16
	 * */
	public void AttackRequest(){
		AttackRequest request = new AttackRequest();//新規
		//set params
		request.battle_id = reqParams.battle_id;
		request.user_id = reqParams.user_id;
		request.pid = reqParams.pid;
		// Assigns the reqParams list itself rather than a copy, so entries that InitRequestParam
		// adds later appear in later sends.
		request.targetInfoList = reqParams.targetInfoList;
		
		soc.sendRequest(new CommonSocketData(2003,reqParams.user_id,request,true));
	}
	/*	対戦開始JOIN
	 * 	共通接続IF.通信基盤.12
	 * */
	public void MatchingRequest(){
		MatchingRequest request = new MatchingRequest();//新規
		
		//set params
		request.user_id = reqParams.user_id;
		// Matching needs no battle id; onParseFinish stores one when an NtfMatchingResponse
		// arrives.
		soc.sendRequest(new CommonSocketData(1000,reqParams.user_id,request,true));
		Logger.Log("matching user id: "+request.user_id);
	}
	/* アビリティ発動リクエスト
	 * 共通接続IF.通信基盤.17
	 * */
	public void ActivatedAbilityRequest(){
		ActivatedAbilityRequest request = new ActivatedAbilityRequest();//新規
	
		//set params
		request.battle_id = reqParams.battle_id;
		request.user_id = reqParams.user_id;
		request.pid = reqParams.pid;
		// Sends ability 0 whatever reqParams.abilityId holds; ActivatedAvilityRequest below sends
		// the configured id under the same type 2005.
		request.abilityId = 0;
		
		soc.sendRequest(new CommonSocketData(2005,reqParams.user_id,request,true));
	}
	/* ターン終了処理リクエスト
	 * 共通接続IF.通信基盤.18
	 * */
	public void TurnEndRequest(){
		TurnEndRequest request = new TurnEndRequest();//新規
		
		//set params
		request.battle_id = reqParams.battle_id;
		request.user_id = reqParams.user_id;
		
		soc.sendRequest(new CommonSocketData(2006,reqParams.user_id,request,true));
	}
	/*	対象を選択した場合のリクエスト
	 * 	共通接続IF.通信基盤.23
	 * */
	public void SelectRequest(){
		SelectRequest request = new SelectRequest();//新規
		
		soc.sendRequest(new CommonSocketData(2007,reqParams.user_id,request,true));
	}
	/* アビリティ発動対象を選択した場合の通知リクエスト
	 * */
	public void AbilityTargetRequest(){
		
	}
	/*	ハンドリストの詳細情報GET
	 *	共通接続IF.通信基盤.25ハンドリストの詳細情報GET
	 * */
	public void HandRequest(){
		
	}
	/*  フィールドの情報のリフレッシュ
	 * 	共通接続IF.通信基盤.26フィールドの情報のリフレッシュ
	 * */
	public void PermanentRequest(){
		
	}
	/* 対戦履歴投稿
	 * 共通接続IF.通信基盤.23対戦履歴投稿
	 * */
	
	public void HistoryRequest(){
		HistoryRequest request = new HistoryRequest();//新規
		request.historyId = reqParams.historyId;
		
		// Carries only historyId in the body; the user id goes only in the envelope.
		soc.sendRequest(new CommonSocketData(2012,reqParams.user_id,request,true));
	}
	/* 降参リクエスト
	 * Http共通接続IF.3降参(重要)
	 * */
	public void ConcedeRequest(){
		CommonRequest request = new CommonRequest();//新規
		
		//set params
		request.battle_id = reqParams.battle_id;
		request.user_id = reqParams.user_id;
		
		soc.sendRequest(new CommonSocketData(2009,reqParams.user_id,request,true));
		
	}
	/* アビリティ発動リクエスト
	 *  Http共通接続IF.5アビリティ発動(重要)
	 * */
	public void ActivatedAvilityRequest(){
		ActivatedAbilityRequest request = new ActivatedAbilityRequest();//新規
		//set params
		request.abilityId = reqParams.abilityId;
		request.battle_id = reqParams.battle_id;
		request.pid = reqParams.pid;
		request.user_id = reqParams.user_id;
		
		soc.sendRequest(new CommonSocketData(2005,reqParams.user_id,request,true));
	}
	/* 仮初期化処理 */
	public void InitRequestParam(){
		
		// Appends on every call, so two calls give four targets and ten dcids. Targets get types 1
		// and 2 with ids 11 and 12, and dcids run from 1 to 5.
		for(int i=0;i<2;i++){
			data.TargetInfo info = new data.TargetInfo ();
			info.targetType = i+1;
			info.targetId = i+11;
			reqParams.targetInfoList.Add (info);
		}
		for (int i=0;i<5;i++) {
			DcidInfo info = new DcidInfo ();
			info.dcid = i+1;
			reqParams.dcidList.Add (info);
		}
	}
}

}
