/*
 * A protocol test view. Each public method creates a new service and fills its request from
 * Params. It then subscribes the response and error handlers and sends the service through
 * ProtocolManager. The service field holds only the latest request, and removeListeners detaches
 * the handlers from that field. A success response shows the request and response as XML in an
 * alert and in the log, and an error shows the error text. gameStart stores the returned card list
 * in prms.cards, which deckEdit later reads through GetCards.
 */
using UnityEngine;
using Zallezo.ProtocolService;
using System.Diagnostics;
using Zallezo;
using Zallezo.data;

namespace Zallezo
{
	public class PrtView : SceneWorker
	{
		public Params prms;
		
		private Zallezo.ProtocolService.ProtocolServiceBase service;
		private float processingTime = 0.0f;
		private Stopwatch sw;

		public UIWindowManager windowManager;

		public override void Start ()
		{
			// Replaces any inspector value with the singleton window manager, which showAlert
			// needs.
			windowManager = MonoBehaviourSingleton<UIWindowManager>.Instance;
			showConnectionStatus();
		}
		
		public override void Update ()
		{
		}
		
		private void removeListeners(){
			// Removing with a new delegate works because delegates compare equal when their target
			// and method match. Removing a handler that was never added has no effect.
			this.service.onReceiveResponse -= new Zallezo.ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnResponse);
			this.service.onReceiveResponseError -= new Zallezo.ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnResponseError);
		}
		
		public void login(){
			this.service = new Zallezo.ProtocolService.LoginService();
			((Zallezo.ProtocolService.LoginService)service).request.id = prms.userid;
			this.service.onReceiveResponse += new Zallezo.ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnResponse);
			this.service.onReceiveResponseError += new Zallezo.ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnResponseError);
			// The same pattern follows in every request method: create the service, fill the
			// request, subscribe the handlers, then send.
			ProtocolManager.Request(this.service);
		}
		
		public void gameStart ()
		{
			this.service = new Zallezo.ProtocolService.GameStartService();
			// Uses OnGameStartResponse in place of OnResponse, so the returned cards can be stored
			// before the usual display.
			this.service.onReceiveResponse += new Zallezo.ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnGameStartResponse);
			this.service.onReceiveResponseError += new Zallezo.ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnResponseError);
			ProtocolManager.Request(this.service);
		}
		
		public void buyPack ()
		{
			this.service = new Zallezo.ProtocolService.BuyPackService();
			((Zallezo.ProtocolService.BuyPackService)service).request.payId = prms.payId;
			this.service.onReceiveResponse += new Zallezo.ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnResponse);
			this.service.onReceiveResponseError += new Zallezo.ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnResponseError);
			ProtocolManager.Request(this.service);
		}
		
		public void buyPackApple ()
		{
			this.service = new Zallezo.ProtocolService.BuyPackAppleService();
			((Zallezo.ProtocolService.BuyPackAppleService)service).request.payId = prms.payId;
			this.service.onReceiveResponse += new Zallezo.ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnResponse);
			this.service.onReceiveResponseError += new Zallezo.ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnResponseError);
			ProtocolManager.Request(this.service);
		}
		
		public void packOpen ()
		{
			this.service = new Zallezo.ProtocolService.PackOpenService();
			this.service.onReceiveResponse += new Zallezo.ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnResponse);
			this.service.onReceiveResponseError += new Zallezo.ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnResponseError);
			ProtocolManager.Request(this.service);
		}
		
		public void replayList ()
		{
			this.service = new Zallezo.ProtocolService.ReplayListService();
			this.service.onReceiveResponse += new Zallezo.ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnResponse);
			this.service.onReceiveResponseError += new Zallezo.ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnResponseError);
			ProtocolManager.Request(this.service);
		}
		
		public void replay ()
		{
			this.service = new Zallezo.ProtocolService.ReplayService();
			((Zallezo.ProtocolService.ReplayService)service).request = new ReplayService.Request(prms.replayId);
			this.service.onReceiveResponse += new Zallezo.ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnResponse);
			this.service.onReceiveResponseError += new Zallezo.ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnResponseError);
			ProtocolManager.Request(this.service);
		}
		
		public void deckEdit ()
		{
			this.service = new Zallezo.ProtocolService.DeckEditService();
			((Zallezo.ProtocolService.DeckEditService)service).request.deckId = prms.deckId;
			((Zallezo.ProtocolService.DeckEditService)service).request.deckName = prms.deckName;
			((Zallezo.ProtocolService.DeckEditService)service).request.cardInfoList = prms.GetCards();
			this.service.onReceiveResponse += new Zallezo.ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnResponse);
			this.service.onReceiveResponseError += new Zallezo.ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnResponseError);
			ProtocolManager.Request(this.service);
		}
		public void deckDelete ()
		{
			this.service = new Zallezo.ProtocolService.DeckDeleteService();
			((Zallezo.ProtocolService.DeckDeleteService)service).request.deckId = prms.deckId;
			this.service.onReceiveResponse += new Zallezo.ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnResponse);
			this.service.onReceiveResponseError += new Zallezo.ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnResponseError);
			ProtocolManager.Request(this.service);
		}
		public void deckName ()
		{
			this.service = new Zallezo.ProtocolService.DeckNameService();
			((Zallezo.ProtocolService.DeckNameService)service).request.deckId = prms.deckId;
			((Zallezo.ProtocolService.DeckNameService)service).request.deckName = prms.deckName;
			this.service.onReceiveResponse += new Zallezo.ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnResponse);
			this.service.onReceiveResponseError += new Zallezo.ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnResponseError);
			ProtocolManager.Request(this.service);
		}
		
		protected void OnResponse(Zallezo.ProtocolService.ProtocolServiceBase service)
		{
			removeListeners();
			showConnectionStatus();
			// The alert shows the request XML, a blank line, and then the response XML.
			showAlert(XMLUtil.ObjectToXml(service.requestObject)+"\n\n"+XMLUtil.ObjectToXml(service.responseObject));
			Debug.Log("ProtocolService.ProtocolServiceBase xml = " + XMLUtil.ObjectToXml(service.requestObject)+"\n"+XMLUtil.ObjectToXml(service.responseObject));
		}
		protected void OnGameStartResponse(Zallezo.ProtocolService.ProtocolServiceBase service)
		{
			// Detaches this handler itself, because removeListeners only removes OnResponse and
			// OnResponseError.
			service.onReceiveResponse -= new Zallezo.ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnGameStartResponse);
			if(service is Zallezo.ProtocolService.GameStartService){
				// The cast assumes that a GameStartService always carries a
				// GameStartService.Response.
				prms.cards = ((Zallezo.ProtocolService.GameStartService.Response)service.responseObject).cardInfoList;
				string cards = "cards >> "; 
				foreach(CardInfo card in prms.cards){
				 cards += "[" + card.mid + ":" + card.num + "],";	
				}
			}
			// Continues to OnResponse, which detaches the error handler and shows the XML.
			OnResponse(service);
		}
		
		public void OnResponseError(Zallezo.ProtocolService.ProtocolServiceBase service)
		{
			removeListeners();
			// Needs a GameObject named labelStatus with a UILabel in the scene; without one, this
			// line throws.
			GameObject.Find("labelStatus").GetComponent<UILabel>().text = "Connection Error.";
			Debug.Log("OnReceiveResponseError : " + service.errorMessage);
			showAlert("[Error] " + service.errorMessage + " >>>> " + XMLUtil.ObjectToXml(service.responseObject));
		}
		
		private void showConnectionStatus()
		{
		}
		
		private void showAlert(string str){
			// Opens window index 0 as a solo window and expects it to have a CommonAlert
			// component.
			CommonAlert alert = windowManager.showWindow(0, UIWindowManager.OpenMode.SOLO_NEW).GetComponent<CommonAlert>();
			alert.setText(str);
		}
	}
}
