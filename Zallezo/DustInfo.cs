/*
 * Card craft or sell panel. MakeNewInfo stores the card and colours incLabel red when none are
 * owned. DecreaseDust and IncreaseDust ask for confirmation and then send a CraftService request
 * with type 1 or 2. The type is kept in preCraftType so the response can add (1) or remove (any
 * other type) one copy in ApplicationModel and then refresh the editor.
 */
using UnityEngine;

namespace Zallezo
{
	public class DustInfo : MonoBehaviour
	{
		private const int CRAFT_TYPE_CREAT 		= 1;
		private const int CRAFT_TYPE_REMOVE     = 2;
		
		public 	TextMesh  	decLabel;
		public 	TextMesh    incLabel;
		public  DeckCard    deckCard;
		
		private CardInfo    _currentCard;
		
		/// <summary>
		/// Holds the type of the latest Submit; the response handler reads it.
		/// </summary>
		private int    		preCraftType;
		
		private int    		_userArcane;

		private DeckEditor _deckEditor;

		void Awake()
		{
		}
		
		void Start()
		{
			_deckEditor = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.deckEditor;
		}
		
		// Update is called once per frame
		void Update()
		{
		}
		
		public void MakeNewInfo(CardInfo card)
		{
			_currentCard  = card;
			deckCard.Init(card);
			incLabel.color = _currentCard.num <= 0 ? Color.red: Color.blue;
			
		}

		public void SubmitDecrease()
		{
			// Sends type 1, which the response handler treats as adding a card.
			Submit (CRAFT_TYPE_CREAT);
		}

		public void SubmitIncrease()
		{
			Submit (CRAFT_TYPE_REMOVE);
		}

		public void DecreaseDust()
		{
			DialogTwoButton.Create("Are you sure want to get card", SubmitDecrease, null);
		}

		public void IncreaseDust()
		{
			// Selling is refused when the user owns no copies.
			if (_currentCard.num <= 0)
			{
				return;
			}

			DialogTwoButton.Create("Are you sure want to sell card", SubmitIncrease, null);

		}

		public void Submit(int craftType)
		{
			preCraftType = craftType;
			ProtocolService.CraftService service = new ProtocolService.CraftService();
			service.onReceiveResponse += OnReceiveResponse;
			service.onReceiveResponseError += OnReceiveResponseError;
			service.request.mid = _currentCard.mid;
			service.request.craftType = craftType;

			ProtocolManager.Request(service);
		}
		
		//protocollで返答がきたときのコールバック
		private void OnReceiveResponse(ProtocolService.ProtocolServiceBase service)
		{
			if (service.responseObject is ProtocolService.CraftService.Response) {

				ProtocolService.CraftService.Response response = (ProtocolService.CraftService.Response)service.responseObject;

				if(response.status == 0)
				{
					// Builds a single-entry list for this card's mid; the model changes only when
					// status is 0.
					CardInfo[] cardinfolist = new CardInfo[] { new CardInfo(_currentCard.mid, 1, 0) };
					if( preCraftType == 1 ){
						MonoBehaviourSingleton<ApplicationModel>.Instance.AddCard(cardinfolist);
					}else{
						MonoBehaviourSingleton<ApplicationModel>.Instance.RemoveCard(cardinfolist);
					}

					// The card info view is closed and the card data reset only after the model
					// update above.
					_deckEditor.onClickCloseCardInfomation();
					_deckEditor.ResetCardData(false);
				}
				else
				{
					Debug.LogError("error in craft API error_code: "+response.status);
				}
			}
		}
		
		private void OnReceiveResponseError(ProtocolService.ProtocolServiceBase service)
		{
			//When there is error with reqrest .
			Debug.LogError("Error--------------------");
		}
	}
}
