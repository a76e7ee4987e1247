/*
 * Defines one client class per server API call. Each class derives from ProtocolServiceBase and
 * pairs a fixed relative url with a nested Request and Response type. Each service creates its
 * request and response objects on construction and exposes them to the base class through
 * requestObject and responseObject. Generic code can therefore send requestObject to url, store
 * the decoded reply through the responseObject setter and fill resultCode, statusCode and
 * errorMessage. It then calls ReceiveResponse or ReceiveResponseError, whose subscribers get the
 * service itself and cast it to read the typed response.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo.ProtocolService
{
	/// <summary>
	/// GameStart.PHPのAPIにアクセスする
	/// </summary>
	public class GameStartService : ProtocolServiceBase
	{
		/// <summary>
		/// Created with the service, so requestObject never returns null unless this public field
		/// is reassigned, and reassigning it changes what requestObject returns.
		/// </summary>
		public GameStartService.Request request = new GameStartService.Request();
		/// <summary>
		/// Starts as an empty Response, so reading fields before a reply is stored gives default
		/// values instead of a null reference.
		/// </summary>
		public GameStartService.Response response = new GameStartService.Response();
		
		/// <summary>
		/// Relative path only, with no scheme or host, so it has to be joined to a base address
		/// before a request is sent.
		/// </summary>
		public override string url{
			get { return "api/GameStart/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		/// <summary>
		/// responseObject and the response field refer to the same object, so after a reply is
		/// stored reading either gives the same data.
		/// </summary>
		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as GameStartService.Response; }
		}
		
		
		/// <summary>
		/// Adds no fields, so the call sends only what ProtocolRequest itself defines.
		/// </summary>
		public class Request : ProtocolRequest{}
		
		public class Response : ProtocolResponse{
			public UserInfo userInfo;
			/// <summary>
			/// Owned items, cards, decks and champions come as Lists, while quest, information,
			/// present and shop data arrive as arrays, so callers use Count on some and Length on
			/// others.
			/// </summary>
			public System.Collections.Generic.List<ItemInfo> itemInfoList;
			public System.Collections.Generic.List<CardInfo> cardInfoList;
			public System.Collections.Generic.List<DeckInfo> deckInfoList;
			public System.Collections.Generic.List<ChampionInfo> championInfoList;	
			public QuestInfo[] recommendQuestList;
			public InformationInfo[] informationList;
			public PresentInfo[] presentList;
			public SellItemInfo[] sellItemList;
			public ResumeInfo resumeInfo;
			public int assetBundleVersion;
			/// <summary>
			/// Host and port arrive as separate fields, so a connection to the matching server
			/// needs both.
			/// </summary>
			public string matchingServerHost;
			public int matchingServerPort;
			public string manageServerUrl;
			public string masterCsvUrl;
			public string assetBundleUrl;
			public string helpUrl;
			public string copyrightUrl;
			public int createTime;
			public QuestInfo[] clearQuestList;
			/// <summary>
			/// The same field name and int type are sent back by
			/// UpdateAssetDownloadService.Request.
			/// </summary>
			public int assetDownloadFlag;
		}
	}
	
	/// <summary>
	/// GetPackList.PHPのAPIにアクセスする
	/// </summary>
	public class GetPackService : ProtocolServiceBase
	{
		public GetPackService.Request request = new GetPackService.Request();
		public GetPackService.Response response = new GetPackService.Response();
		
		public override string url{
			// The path is GetPackList while the class is GetPackService, so search by this string
			// when matching the class to a server endpoint.
			get { return "api/GetPackList/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as GetPackService.Response; }
		}
		
		
		public class Request : ProtocolRequest{}
		
		public class Response : ProtocolResponse{
			/// <summary>
			/// Declared as a List, so callers use Count here, unlike the cardInfoList array in
			/// PackOpenService.Response.
			/// </summary>
			public System.Collections.Generic.List<PackInfo> packInfoList;
		}
	}
	
	/// <summary>
	/// GetUnopenedInfo.PHPのAPIにアクセスする
	/// </summary>
	public class GetUnopenedInfoService : ProtocolServiceBase
	{
		public GetUnopenedInfoService.Request request = new GetUnopenedInfoService.Request();
		public GetUnopenedInfoService.Response response = new GetUnopenedInfoService.Response();
		
		public override string url{
			get { return "api/GetUnopenedInfo/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as GetUnopenedInfoService.Response; }
		}
		
		
		public class Request : ProtocolRequest{}
		
		/// <summary>
		/// Carries only two ints, packNum and jemNum, both zero in the initial Response before any
		/// reply is stored.
		/// </summary>
		public class Response : ProtocolResponse{
			public int packNum;
			public int jemNum;
		}
	}
	
	/// <summary>
	/// HeartBeat.PHPのAPIにアクセスする
	/// </summary>
	public class HeartBeatService : ProtocolServiceBase
	{
		public HeartBeatService.Request request = new HeartBeatService.Request();
		public HeartBeatService.Response response = new HeartBeatService.Response();
		
		public override string url{
			get { return "api/HeartBeat/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as HeartBeatService.Response; }
		}
		
		
		public class Request : ProtocolRequest{}
		
		/// <summary>
		/// Carries the same item, cleared-quest and champion collections as
		/// GameStartService.Response, but itemInfoList is an array here and a List there, so code
		/// shared between the two must handle both collection types.
		/// </summary>
		public class Response : ProtocolResponse{
			public ItemInfo[] itemInfoList;
			public QuestInfo[] clearQuestList;
			public System.Collections.Generic.List<ChampionInfo> championInfoList;	
		}
		
	}

	/// <summary>
	/// Init.PHPのAPIにアクセスする
	/// </summary>
	public class InitService : ProtocolServiceBase
	{
		public InitService.Request request = new InitService.Request();
		public InitService.Response response = new InitService.Response();
		
		public override string url{
			get { return "api/Init/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as InitService.Response; }
		}

		
		public class Request : ProtocolRequest{
			/// <summary>
			/// userName is the only input. The reply returns id as a string, the same type that
			/// LoginService.Request.id and SessionService.Request.id take.
			/// </summary>
			public string userName;
		}
		
		public class Response : ProtocolResponse{
			public string id;
		}
	}
	
	/// <summary>
	/// MatchInfo.PHPのAPIにアクセスする
	/// </summary>
	public class InviteBattleService : ProtocolServiceBase
	{
		public InviteBattleService.Request request = new InviteBattleService.Request();
		public InviteBattleService.Response response = new InviteBattleService.Response();
		
		public override string url{
			// The call goes to the MatchInfo endpoint even though the class is named
			// InviteBattleService.
			get { return "api/MatchInfo/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as InviteBattleService.Response; }
		}

		
		public class Request : ProtocolRequest{}
		
		public class Response : ProtocolResponse{
			public int battleUid;
			public string battleName;
		}
	}
	
	/// <summary>
	/// Location.PHPのAPIにアクセスする
	/// </summary>
	public class LocationService : ProtocolServiceBase
	{
		public LocationService.Request request = new LocationService.Request();
		public LocationService.Response response = new LocationService.Response();
		
		public override string url{
			get { return "api/Location/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as LocationService.Response; }
		}

		
		public class Request : ProtocolRequest{}
		
		/// <summary>
		/// Neither Request nor Response adds fields, so anything beyond what ProtocolResponse
		/// defines is read from resultCode, statusCode and errorMessage on the base class.
		/// </summary>
		public class Response : ProtocolResponse{}
	}
	
	/// <summary>
	/// Login.PHPのAPIにアクセスする
	/// </summary>
	public class LoginService : ProtocolServiceBase
	{
		public LoginService.Request request = new LoginService.Request();
		public LoginService.Response response = new LoginService.Response();
		
		public override string url{
			get { return "api/Login/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as LoginService.Response; }
		}

		
		/// <summary>
		/// Has the same three fields as SessionService.Request, so code that fills one can fill the
		/// other the same way.
		/// </summary>
		public class Request : ProtocolRequest{
			public string id;
			public int loginType;
			public string socialId;
		}
		
		public class Response : ProtocolResponse{
			public int firstFlag;
			public int region;
		}
	}
	
	/// <summary>
	/// MessageDelete.PHPのAPIにアクセスする
	/// </summary>
	public class MessageDeleteService : ProtocolServiceBase
	{
		public MessageDeleteService.Request request = new MessageDeleteService.Request();
		public MessageDeleteService.Response response = new MessageDeleteService.Response();
		
		public override string url{
			get { return "api/MessageDelete/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as MessageDeleteService.Response; }
		}

		
		public class Request : ProtocolRequest{
			/// <summary>
			/// Spelled message_id like the other message requests. Renaming it changes the key
			/// written by any serializer that uses field names.
			/// </summary>
			public int message_id;
		}
		
		public class Response : ProtocolResponse{}
	}
	
	/// <summary>
	/// MessageOpen.PHPのAPIにアクセスする
	/// </summary>
	public class MessageDetailService : ProtocolServiceBase
	{
		public MessageDetailService.Request request = new MessageDetailService.Request();
		public MessageDetailService.Response response = new MessageDetailService.Response();
		
		public override string url{
			get { return "api/MessageOpen/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as MessageDetailService.Response; }
		}

		
		/// <summary>
		/// Same request shape as MessageDeleteService and MessageOpenService: a single int
		/// message_id.
		/// </summary>
		public class Request : ProtocolRequest{
			public int message_id;
		}
		
		public class Response : ProtocolResponse{
			public string message;
			public int packnum;
			public CardInfo[] cardInfoList;
		}
	}
	
	/// <summary>
	/// MessageList.PHPのAPIにアクセスする
	/// </summary>
	public class MessageListService : ProtocolServiceBase
	{
		public MessageListService.Request request = new MessageListService.Request();
		public MessageListService.Response response = new MessageListService.Response();
		
		public override string url{
			get { return "api/MessageList/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as MessageListService.Response; }
		}

		
		public class Request : ProtocolRequest{
			/// <summary>
			/// Defaults to zero until set, and that zero is what gets sent if the caller never
			/// assigns it.
			/// </summary>
			public int pagenum;
		}
		
		public class Response : ProtocolResponse{
			public MessageInfo[] messageInfoList;
			public int pagenum;
			public int pagemax;
		}
	}
	
	/// <summary>
	/// MessageOpen.PHPのAPIにアクセスする
	/// </summary>
	public class MessageOpenService : ProtocolServiceBase
	{
		public MessageOpenService.Request request = new MessageOpenService.Request();
		public MessageOpenService.Response response = new MessageOpenService.Response();
		
		public override string url{
			get { return "api/MessageOpen/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as MessageOpenService.Response; }
		}

		
		public class Request : ProtocolRequest{
			public int message_id;
		}
		
		/// <summary>
		/// Unlike GameStartService.Response, itemInfoList here is an array of ItemInfo rather than
		/// a List.
		/// </summary>
		public class Response : ProtocolResponse{
			public string message;
			public ItemInfo[] itemInfoList;
			public CardInfo[] cardInfoList;
		}
	}
	
	/// <summary>
	/// MessageProtection.PHPのAPIにアクセスする
	/// </summary>
	public class MessageSaveService : ProtocolServiceBase
	{
		public MessageSaveService.Request request = new MessageSaveService.Request();
		public MessageSaveService.Response response = new MessageSaveService.Response();
		
		public override string url{
			// The class is named for saving, but the path is MessageProtection, and the request
			// pairs message_id with an int protection value.
			get { return "api/MessageProtection/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as MessageSaveService.Response; }
		}

		
		public class Request : ProtocolRequest{
			public int message_id;
			public int protection;
		}
		
		public class Response : ProtocolResponse{}
	}
	
	/// <summary>
	/// MessageSend.PHPのAPIにアクセスする
	/// </summary>
	public class MessageSendService : ProtocolServiceBase
	{
		public MessageSendService.Request request = new MessageSendService.Request();
		public MessageSendService.Response response = new MessageSendService.Response();
		
		public override string url{
			get { return "api/MessageSend/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as MessageSendService.Response; }
		}
		
		public class Request : ProtocolRequest{
			/// <summary>
			/// Two inputs, an int uid and the message text. The Response adds no fields.
			/// </summary>
			public int uid;
			public string message;
		}
		
		public class Response : ProtocolResponse{}
	}
	
	/// <summary>
	/// PackOpen.PHPのAPIにアクセスする
	/// </summary>
	public class PackOpenService : ProtocolServiceBase
	{
		public PackOpenService.Request request = new PackOpenService.Request();
		public PackOpenService.Response response = new PackOpenService.Response();
		
		public override string url{
			get { return "api/PackOpen/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as PackOpenService.Response; }
		}

		
		public class Request : ProtocolRequest{
			/// <summary>
			/// Both ints default to zero, so they must be assigned before sending to carry anything
			/// else.
			/// </summary>
			public int packId;
			public int packNum;
		}
		
		public class Response : ProtocolResponse{
			/// <summary>
			/// The reply field is spelled packnum in lower case while the Request uses packNum, so
			/// the two cannot be mapped by name.
			/// </summary>
			public int packnum;
			public CardInfo[] cardInfoList;
		}
	}
	
	/// <summary>
	/// Ping.PHPのAPIにアクセスする
	/// </summary>
	public class Ping : ProtocolServiceBase
	{
		public Ping.Request request = new Ping.Request();
		public Ping.Response response = new Ping.Response();
		
		public override string url{
			// This path is lower case, unlike the other services, which matters if the server
			// matches paths case-sensitively.
			get { return "api/ping/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as Ping.Response; }
		}

		
		public class Request : ProtocolRequest{
			public string message;
		}
		
		public class Response : ProtocolResponse{
			public string message;
		}
	}
	
	/// <summary>
	/// PracticeList.PHPのAPIにアクセスする
	/// </summary>
	public class PracticeListService : ProtocolServiceBase
	{
		public PracticeListService.Request request = new PracticeListService.Request();
		public PracticeListService.Response response = new PracticeListService.Response();
		
		public override string url{
			get { return "api/PracticeList/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as PracticeListService.Response; }
		}

		
		public class Request : ProtocolRequest{}
		
		public class Response : ProtocolResponse{
			/// <summary>
			/// Has no initializer, so it is null in the initial Response object until a decoded
			/// reply replaces it.
			/// </summary>
			public PracticeInfo[] practiceInfoList;
		}
	}
	
	/// <summary>
	/// ProtocolServiceの基本となるクラス
	/// </summary>
	public abstract class ProtocolServiceBase
	{
		/// <summary>
		/// Handlers receive the base type, so one signature serves every service. Cast to the
		/// concrete service to read its typed response field.
		/// </summary>
		public delegate void OnReceiveResponse(ProtocolServiceBase service);
		
		/// <summary>
		/// Public and not assigned anywhere in these classes, so whoever performs the call must
		/// fill these before raising either event.
		/// </summary>
		public ProtocolResultCode resultCode;
		public ProtocolStatusCode statusCode;
		
		/// <summary>
		/// サーバから帰って来たエラーメッセージ
		/// </summary>
		public string errorMessage;
		
		/// <summary>
		/// コールバックレシーバ
		/// </summary>
		public GameObject messageReceiver;
		
		/// <summary>
		/// エラーダイアログのメソッド名
		/// </summary>
		public string onClosedStatusErrorDialog;
		
		/// <summary>
		/// Each subclass returns a constant relative path here.
		/// </summary>
		public abstract string url{ get; }

		public abstract ProtocolRequest requestObject{ get; }

		/// <summary>
		/// Subclasses implement the setter with an as cast to their own nested Response. A null
		/// value, or a response of another service's type, therefore leaves their typed response
		/// field null, and later field reads throw NullReferenceException.
		/// </summary>
		public abstract ProtocolResponse responseObject{ get; set; }

		
		/// <summary>
		/// Success and error have separate events, so a handler subscribed only to
		/// onReceiveResponse never hears about failures.
		/// </summary>
		public event OnReceiveResponse onReceiveResponse;
		
		public event OnReceiveResponse onReceiveResponseError;

		/// <summary>
		/// Raises onReceiveResponse with this instance, and the null check makes it a no-op when
		/// nobody is subscribed. Handlers run in subscription order, and one that throws stops the
		/// rest from running.
		/// </summary>
		public void ReceiveResponse(){
			if(onReceiveResponse != null) onReceiveResponse(this);
		}
		
		/// <summary>
		/// Error counterpart with the same null check and ordering. Call it after resultCode,
		/// statusCode and errorMessage are set so handlers see them.
		/// </summary>
		public void ReceiveResponseError(){
			if(onReceiveResponseError != null) onReceiveResponseError(this);
		}
	}
	
	/// <summary>
	/// QuestCancel.PHPのAPIにアクセスする
	/// </summary>
	public class QuestCancelService : ProtocolServiceBase
	{
		public QuestCancelService.Request request = new QuestCancelService.Request();
		public QuestCancelService.Response response = new QuestCancelService.Response();
		
		public override string url{
			get { return "api/QuestCancel/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as QuestCancelService.Response; }
		}
		
		public class Request : ProtocolRequest{
			public int questId;
		}
		
		/// <summary>
		/// Cancelling returns a questInfoList array rather than only a status.
		/// </summary>
		public class Response : ProtocolResponse{
			public QuestInfo[] questInfoList;
		}
	}
	
	/// <summary>
	/// QuestList.PHPのAPIにアクセスする
	/// </summary>
	public class QuestListSerivice : ProtocolServiceBase
	{
		public QuestListSerivice.Request request = new QuestListSerivice.Request();
		public QuestListSerivice.Response response = new QuestListSerivice.Response();
		
		public override string url{
			get { return "api/QuestList/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as QuestListSerivice.Response; }
		}

		public class Request : ProtocolRequest{}
		
		/// <summary>
		/// Three separate arrays for recommend, basic and event quests. recommendQuestList also
		/// appears in GameStartService.Response.
		/// </summary>
		public class Response : ProtocolResponse{
			public QuestInfo[] recommendQuestList;
			public QuestInfo[] basicQuestList;
			public QuestInfo[] eventQuestList;
		}
	}
	
	/// <summary>
	/// ReceiveCard.PHPのAPIにアクセスする
	/// </summary>
	public class ReceiveCardService : ProtocolServiceBase
	{
		public ReceiveCardService.Request request = new ReceiveCardService.Request();
		public ReceiveCardService.Response response = new ReceiveCardService.Response();
		
		public override string url{
			get { return "api/ReceiveCard/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as ReceiveCardService.Response; }
		}

		
		public class Request : ProtocolRequest{}
		
		public class Response : ProtocolResponse{
			/// <summary>
			/// Same CardInfo array type as PackOpenService.Response, so card display code can take
			/// either reply.
			/// </summary>
			public CardInfo[] cardInfoList;
		}
	}
	
	/// <summary>
	/// ReleaseChampion.PHPのAPIにアクセスする
	/// </summary>
	public class ReleaseChampionService : ProtocolServiceBase
	{
		public ReleaseChampionService.Request request = new ReleaseChampionService.Request();
		public ReleaseChampionService.Response response = new ReleaseChampionService.Response();
		
		public override string url{
			get { return "api/ReleaseChampion/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as ReleaseChampionService.Response; }
		}

		
		public class Request : ProtocolRequest{
			/// <summary>
			/// An int named mid, the same name used by CardInfo.mid and PermanentInfo.mid.
			/// </summary>
			public int mid;
		}
		
		public class Response : ProtocolResponse{}
	}
	
	/// <summary>
	/// ReplayList.PHPのAPIにアクセスする
	/// </summary>
	public class ReplayListService : ProtocolServiceBase
	{
		public ReplayListService.Request request = new ReplayListService.Request();
		public ReplayListService.Response response = new ReplayListService.Response();
		
		public override string url{
			get { return "api/ReplayList/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as ReplayListService.Response; }
		}

		
		public class Request : ProtocolRequest{
			/// <summary>
			/// An int rather than a bool, and zero by default.
			/// </summary>
			public int allFlag;
		}
		
		public class Response : ProtocolResponse{
			public ReplayInfo[] replayInfoList;
		}
	}
	
	/// <summary>
	/// Replay.PHPのAPIにアクセスする
	/// </summary>
	public class ReplayService : ProtocolServiceBase
	{
		public ReplayService.Request request = new ReplayService.Request();
		public ReplayService.Response response = new ReplayService.Response();
		
		public override string url{
			get { return "api/Replay/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as ReplayService.Response; }
		}

		
		public class Request : ProtocolRequest{
			public int replayId;
			
			/// <summary>
			/// Needed because declaring the int constructor removes the implicit default one, and
			/// the request field initializer above calls new Request() with no arguments.
			/// </summary>
			public Request(){}
			
			public Request(int replayId){
				this.replayId = replayId;
			}
		}
		
		public class Response : ProtocolResponse{
			/// <summary>
			/// Typed object, so callers must cast or re-parse it to use its contents.
			/// </summary>
			public object duelinfo;
		}
	}
	
	/// <summary>
	/// SellItemList.PHPのAPIにアクセスする
	/// </summary>
	public class SellItemListService:ProtocolServiceBase
	{
		public SellItemListService.Request request =new SellItemListService.Request();
		public SellItemListService.Response response =new SellItemListService.Response();
		
		public override string url{
			get { return "api/SellItemList/"; }
		}
		
		public override ProtocolRequest requestObject {
			get { return request; }
		}
		
		public override ProtocolResponse responseObject {
			get { return response; }
			set { response=value as SellItemListService.Response; }
		}
		
		public class Request:ProtocolRequest
		{
			public int itemType;
		}
		
		public class Response:ProtocolResponse
		{
			/// <summary>
			/// A List of SellItemInfo, the same element type that ItemInfo's constructor converts
			/// from.
			/// </summary>
			public System.Collections.Generic.List<SellItemInfo> sellItemList;
		}
	}
	
	/// <summary>
	/// Session.PHPのAPIにアクセスする
	/// </summary>
	public class SessionService : ProtocolServiceBase
	{
		public SessionService.Request request = new SessionService.Request();
		public SessionService.Response response = new SessionService.Response();
		
		public override string url{
			get { return "api/Session/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as SessionService.Response; }
		}
		
		public class Request : ProtocolRequest{
			public string id; /* ユーザーのid */
			public int loginType;
			public string socialId;
		}
		
		/// <summary>
		/// Adds no fields, so the outcome is judged from the base class codes and errorMessage.
		/// </summary>
		public class Response : ProtocolResponse{}
	}
	
	/// <summary>
	/// SkipTutorial.PHPのAPIにアクセスする
	/// </summary>
	public class SkipTutorialService : ProtocolServiceBase
	{
		public SkipTutorialService.Request request = new SkipTutorialService.Request();
		public SkipTutorialService.Response response = new SkipTutorialService.Response();
		
		public override string url{
			get { return "api/SkipTutorial/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as SkipTutorialService.Response; }
		}

		
		public class Request : ProtocolRequest{
			public int tutorialType;
		}
		
		public class Response : ProtocolResponse{
			public int tutorialField;
		}
	}
	
	/// <summary>
	/// SocialCheck.PHPのAPIにアクセスする
	/// </summary>
	public class SocialCheckService : ProtocolServiceBase
	{
		public SocialCheckService.Request request = new SocialCheckService.Request();
		public SocialCheckService.Response response = new SocialCheckService.Response();
		
		public override string url{
			get { return "api/SocialCheck/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as SocialCheckService.Response; }
		}
			
		/// <summary>
		/// Same two request fields as SocialService.Request. Only this service returns a
		/// socialResult int.
		/// </summary>
		public class Request : ProtocolRequest{
			public int socialType;
			public string socialId;
		}
		
		public class Response : ProtocolResponse{
			public int socialResult;
		}
	}
	
	/// <summary>
	/// Social.PHPのAPIにアクセスする
	/// </summary>
	public class SocialService : ProtocolServiceBase
	{
		public SocialService.Request request = new SocialService.Request();
		public SocialService.Response response = new SocialService.Response();
		
		public override string url{
			get { return "api/Social/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as SocialService.Response; }
		}
		
		public class Request : ProtocolRequest{
			public int socialType;
			public string socialId;
		}
		
		public class Response : ProtocolResponse{}
	}
	
	/// <summary>
	/// StaminaRecover.PHPのAPIにアクセスする
	/// </summary>
	public class StaminaReciverService : ProtocolServiceBase
	{
		public StaminaReciverService.Request request = new StaminaReciverService.Request();
		public StaminaReciverService.Response response = new StaminaReciverService.Response();
		
		public override string url{
			get { return "api/StaminaRecover/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as StaminaReciverService.Response; }
		}

		
		public class Request : ProtocolRequest{}
		
		/// <summary>
		/// Returns a whole UserInfo, the same type that GameStartService and UserInfoService
		/// return, so the caller can replace its stored user data with it.
		/// </summary>
		public class Response : ProtocolResponse{
			public UserInfo userInfo;
		}
	}
	
	/// <summary>
	/// TournamentJoin.PHPのAPIにアクセスする
	/// </summary>
	public class TournamentJoinService : ProtocolServiceBase
	{
		public TournamentJoinService.Request request = new TournamentJoinService.Request();
		public TournamentJoinService.Response response = new TournamentJoinService.Response();
		
		public override string url{
			get { return "api/TournamentJoin/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as TournamentJoinService.Response; }
		}

		
		public class Request : ProtocolRequest{
			/// <summary>
			/// tournamentId and joinType also appear on TournamentService.Response, so values read
			/// there can be sent back here.
			/// </summary>
			public int tournamentId;
			public int joinType;
		}
		
		public class Response : ProtocolResponse{}
	}
	
	/// <summary>
	/// TournamentInfo.PHPのAPIにアクセスする
	/// </summary>
	public class TournamentService : ProtocolServiceBase
	{
		public TournamentService.Request request = new TournamentService.Request();
		public TournamentService.Response response = new TournamentService.Response();
		
		public override string url{
			get { return "api/TournamentInfo/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as TournamentService.Response; }
		}
		
		public class Request : ProtocolRequest{}
		
		public class Response : ProtocolResponse{
			public int tournamentId;
			public string information;
			public int term;
			public int entryFlag;
			public int joinType;
			/// <summary>
			/// Host and port are separate fields, like the matching server fields in
			/// GameStartService.Response.
			/// </summary>
			public string worldHost;
			public int worldPort;
			public string dataURL;
		}
	}
	
	/// <summary>
	/// GambitList.PHPのAPIにアクセスする
	/// </summary>
	public class TutorialService : ProtocolServiceBase
	{
		public TutorialService.Request request = new TutorialService.Request();
		public TutorialService.Response response = new TutorialService.Response();
		
		public override string url{
			// The class is named for tutorials, but it calls the GambitList endpoint and returns
			// GambitInfo records, which carry a tutorialStage field.
			get { return "api/GambitList/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as TutorialService.Response; }
		}

		
		public class Request : ProtocolRequest{
			public int userId;
			public int mode;
		}
		
		public class Response : ProtocolResponse{
			public GambitInfo[] gambitInfoList;
		}
	}
	
	/// <summary>
	/// UpdateAchievement.PHPのAPIにアクセスする
	/// </summary>
	public class UpdateAchievementService : ProtocolServiceBase
	{
		public UpdateAchievementService.Request request = new UpdateAchievementService.Request();
		public UpdateAchievementService.Response response = new UpdateAchievementService.Response();
		
		public override string url{
			get { return "api/UpdateAchievement/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as UpdateAchievementService.Response; }
		}
		
		public class Request : ProtocolRequest{
			/// <summary>
			/// A string, unlike the int ids most other requests here send.
			/// </summary>
			public string performanceId;
		}
		
		public class Response : ProtocolResponse{}
	}
	
	/// <summary>
	/// UpdateAssetDownload.PHPのAPIにアクセスする
	/// </summary>
	public class UpdateAssetDownloadService : ProtocolServiceBase
	{
		public UpdateAssetDownloadService.Request request = new UpdateAssetDownloadService.Request();
		public UpdateAssetDownloadService.Response response = new UpdateAssetDownloadService.Response();
		
		public override string url{
			get { return "api/UpdateAssetDownload/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as UpdateAssetDownloadService.Response; }
		}

		
		public class Request : ProtocolRequest{
			/// <summary>
			/// Sends back the assetDownloadFlag int that GameStartService.Response reports.
			/// </summary>
			public int assetDownloadFlag;
		}
		
		public class Response : ProtocolResponse{}
	}
	
	/// <summary>
	/// GetUserInfo.PHPからユーザ情報をゲットする
	/// </summary>
	public class UserInfoService : ProtocolServiceBase
	{
		public UserInfoService.Request request = new UserInfoService.Request();
		public UserInfoService.Response response = new UserInfoService.Response();
		
		public override string url{
			get { return "api/GetUserInfo/"; }
		}

		public override ProtocolRequest requestObject{
			get { return request; }
		}

		public override ProtocolResponse responseObject{
			get { return response; }
			set { response = value as UserInfoService.Response; }
		}
	
		public class Request : ProtocolRequest{
			/// <summary>
			/// Defaults to zero if never set.
			/// </summary>
			public int userId;
		}
		
		public class Response : ProtocolResponse{
			/// <summary>
			/// Null in the initial Response until a decoded reply replaces it.
			/// </summary>
			public UserInfo userInfo;
		}
	}
}
