/*
 * Scene-persistent singleton that holds the logged-in session's state: user, cards, decks,
 * champions, items, shop and present data, and server addresses. Most members are plain properties
 * filled from outside. The helper methods merge, subtract or look up entries in the card, deck,
 * champion and item lists by master id, deck id or item type. masterVersion is mirrored into
 * PlayerPrefs, and Awake reads it back on startup.
 */
using System.Collections.Generic;
using UnityEngine;
using Zallezo;
using Zallezo.data;

namespace Zallezo {
	public class ApplicationModel : MonoBehaviourSingleton<ApplicationModel> {
		// --------------------------------------------------
		//変数
		public ReplayNotifyGeneral replayGeneral;

	  	//++ Datas
		public string accountId { get; set;}
		public UserInfo userInfo { get; set; }
		public List<CardInfo> cardInfoList { get; set; }
		public List<DeckInfo> deckInfoList { get; set; }
		private List<ChampionInfo> _championInfoList;
		public FactionInfo[] factionlist { get; set; }
		public QuestInfo[] recommendQuestList{ get; set; }
		public List<ItemInfo> itemInfoList{get; set;}
		public InformationInfo[] informationList{get; set;}
		public SellItemInfo[] sellItemList{get; set;}
		public PresentInfo[] presentList { get; set; }
		public ResumeInfo resumeInfo { get; set; }
		public BattleInfo battleInfo = new BattleInfo();
	    public int consumptionStamina { get; set; }

		public bool enableVFX { get; set; }

		public int firstFlag{ get; set; }

		public bool isFirstLogin { get; set; }

	  	//++ Url, host, port
		public bool isLoggedIn { get; set; }
		public string manageServerUrl { get; set; }
		public string masterCsvUrl { get; set; }

		public string assetBundleUrl { get; set; }

		private string _matchingServerHost;
		public string matchingServerHost { 
			get{
				// A null or empty value falls back to SystemSetting.host, and that host is cached
				// in the field so later reads return it directly.
				if(string.IsNullOrEmpty(_matchingServerHost))
				{
					_matchingServerHost = SystemSetting.host;
				}
				return _matchingServerHost;
			} 
			set{
				_matchingServerHost = value;
			}
		}
		public int matchingServerPort { get; set; }
	    public string helpUrl { get; set; }
		public string copyrightUrl { get; set; }

		public DeviceInfo deviceInfo { get; set; }
		public Location location { get; set; }
		public int region { get; set; }
		public TournamentInfo tournament { get; set; }
		public ReplayInfo[] replayInfo { get; set; }


		public int reg_time { get; set; }

		private int _masterVersion;
		public int masterVersion{
			get{
				return _masterVersion;
			}
			// Every assignment is also written to PlayerPrefs under PPKey.MasterDataVer. Awake
			// assigns through this setter, so the stored value is written back once on startup.
			set{
				_masterVersion = value;
				PlayerPrefs.SetInt(PPKey.MasterDataVer, value);
			}
		}
		
		public int assetDownloadFlag { get; set; }
		
		// Getter
		public bool battleTutorial{
			get{
				if(userInfo == null){
					return true; // Debug
				}
				
				return userInfo.battleTutorial;
			}
		}
		
		public bool deckEditorTutorial{
			get{
				if(userInfo == null){
					return true; // Debug
				}
				
				return userInfo.deckEditorTutorial;
			}
		}
		
		/// <summary>
		/// Unlike the two tutorial getters, which report true before userInfo is set, this one
		/// reports false until userInfo exists.
		/// </summary>
		public bool isSystemUser{
			get{
				if(userInfo == null){
					return false;
				}
				
				return userInfo.isSystemUser;
			}
		}
		
		public List<ChampionInfo> championInfoList{
			get{
				return _championInfoList;
			}
			// Each assigned champion is re-initialised from the master data, so its
			// baseCard-backed properties are valid at once. The list must not be null, because
			// foreach over null throws.
			set{
				_championInfoList = value;
				foreach(ChampionInfo info in _championInfoList)
				{
					info.InitFromMaster();
				}
			}
		}
		
		// --------------------------------------------------
		// 関数
	    public override void Awake()
	    {
	        base.Awake();
	        // Keeps this object and its session data alive across scene loads.
	        DontDestroyOnLoad(gameObject);
			masterVersion = PlayerPrefs.GetInt(PPKey.MasterDataVer);
	    }
		
		/// <summary>
		/// Merges by mid: a held card gets num added, and an unheld one gets a new CardInfo built
		/// from mid, num and newFlag. For example, holding mid 5 with num 2 and adding mid 5 with
		/// num 3 gives num 5. A mid repeated within addList is found on its second pass and summed.
		/// cardInfoList must be non-null.
		/// </summary>
		public void AddCard(CardInfo[] addList){
			foreach(CardInfo info in addList){
				CardInfo addCard = info;
				CardInfo list = cardInfoList.Find(delegate(CardInfo a){
					return (a.mid == addCard.mid);
				});
				
				if(list != null){
					list.num += addCard.num;
				}else{
					list = new CardInfo(addCard.mid, addCard.num, addCard.newFlag);
					cardInfoList.Add(list);
				}
			}
		}
		
		/// <summary>
		/// Subtracts num from the held entry with the same mid and removes the entry once it
		/// reaches zero or below. For example, num 2 minus 3 gives -1, so the entry is removed.
		/// Mids that are not held are ignored.
		/// </summary>
		public void RemoveCard(CardInfo[] removeList){
			foreach(CardInfo info in removeList){
				CardInfo removeCard = info;
				CardInfo list = cardInfoList.Find(delegate(CardInfo a){
					return (a.mid == removeCard.mid);
				});
				
				if(list != null){
					list.num -= removeCard.num;
					
					if(list.num <= 0){
						cardInfoList.Remove(list);
					}
				}
			}
		}

		/// <summary>
		/// Searches a new list built from cardInfoList and returns the first entry with this mid,
		/// or null when none matches.
		/// </summary>
		public CardInfo GetCard(int cardMid){
			List<CardInfo> cardList = new List<CardInfo> (cardInfoList);
			CardInfo card = cardList.Find(delegate(CardInfo a) {
				return (a.mid == cardMid);
			});
			if(card != null){
				return card;
			}
			return null;
		}
		
		/// <summary>
		/// Removes every deck with this id, not just the first.
		/// </summary>
		public void RemoveDeck(int deckId){
			deckInfoList.RemoveAll(delegate(DeckInfo a){
				return (a.deckId == deckId);
			});
		}
		
		public ChampionInfo GetChampion(int championMid){
			ChampionInfo info = championInfoList.Find(delegate(ChampionInfo x) {
				return x.championMid == championMid;
			});
			return info;
		}

		public DeckInfo GetDeck(int deckId){
			DeckInfo deck = deckInfoList.Find(delegate(DeckInfo a){
				return (a.deckId == deckId);
			});
			
			return deck;
		}

		/// <summary>
		/// The loop does not stop at the first hit, so when several entries share a type the count
		/// of the last one wins. It returns 0 when the list is null or empty or the type is absent.
		/// </summary>
		public int GetItemNum(int type){
			int retn = 0;
			if(itemInfoList == null || itemInfoList.Count == 0){
				return 0;
			}
			for(int i = 0; i < itemInfoList.Count; i++){
				if(type == itemInfoList[i].type){
					retn = itemInfoList[i].num;
				}
			}
			return retn;
		}

		/// <summary>
		/// Adds to existing counts rather than replacing them: holding type 3 with num 10 and
		/// calling SetItem(3, 5) gives 15. Every entry of that type is incremented. id is used only
		/// when a new entry is created. itemInfoList must be non-null.
		/// </summary>
		public void SetItem(int type, int setNum, int id = 0){
			//++ 初期値登録
			if(itemInfoList.Count == 0){
				ItemInfo eachInfo = new ItemInfo();
				eachInfo.type = type;
				eachInfo.num = setNum;
				eachInfo.id = id;
				itemInfoList.Add(eachInfo);
				return;
			}

			bool added = false;
			for(int i = 0; i < itemInfoList.Count; i++){
				if(type == itemInfoList[i].type){
					added = true;
					itemInfoList[i].num += setNum;
				}
			}

			//- 保持していなかったアイテム
			if(!added){
				ItemInfo eachInfo = new ItemInfo();
				eachInfo.id = id;
				eachInfo.num = setNum;
				eachInfo.type = type;
				itemInfoList.Add(eachInfo);
			}
		}

		public void SetItemList(ItemInfo[] infoList){
			// Refills the existing list instance instead of assigning a new one, then has the
			// footer redraw item counts from it.
			itemInfoList.Clear();
			itemInfoList.AddRange(infoList);
			FooterController.Instance.UpdateItem();
		}

	  /// <summary>
	  /// Returns a fresh list filled from sellItemList, so adding or removing entries in the result
	  /// leaves the array untouched. A null sellItemList makes AddRange throw.
	  /// </summary>
	  public List<SellItemInfo> GetSellItemList(){
	    List<SellItemInfo> temp = new List<SellItemInfo>();
	    temp.AddRange(sellItemList);
	    return temp;
	  }

	  public SellItemInfo GetSellItem(string productId){
	    return GetSellItemList().Find(delegate(SellItemInfo a) {
	      return a.productId == productId;
	    });
	  }

	}
}
