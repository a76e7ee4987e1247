/*
 * Sends analytics events for matchmaking, errors, payments, cards gained, deck changes and
 * server-described battle events through AdSDKManager. Each public method starts from
 * MakeDictWithCommonData, which itself starts from MakeDictWithNoUserID. The common data is device
 * type, OS version, model, Unix time, user ID, rating, registration time and a friends count. Each
 * method then adds its own keys and passes the dictionary with an event ID to SendAnalyticsEvent.
 * Every value is read from ApplicationModel.Instance at call time, so the user, device and battle
 * info must be filled in before any send.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zallezo;
using Zallezo.data;
using Zallezo.ProtocolService;

namespace Zallezo
{
	/// <summary>
	/// Holds no state; every member used for sending is static.
	/// </summary>
	public class Analytics
	{
        public Analytics() { }

        /// <summary>
        /// Copies every key/value pair from the server response after the common keys.
        /// Dictionary.Add throws ArgumentException if a server key repeats one already present,
        /// such as "time" or "rating".
        /// </summary>
        public static void SendBattleCommon(AnalyticsNotifyResponse anlResponse)
        {
            Dictionary<string, string> info = MakeDictWithCommonData();

            foreach (AnalyticsInfo ai in anlResponse.analyticsInfoList)
            {
                info.Add(ai.key, ai.value);
            }

            AdSDKManager.Instance.SendAnalyticsEvent(anlResponse.eventId, info);
        }

		public static void SendMatchSearchStart()
		{
            Dictionary<string, string> info = MakeDictWithCommonData();

            // The battle type goes through GetMatchingtype, so it is sent as a label such as
            // "Casual" rather than as a number.
            string matchType = GetMatchingtype((int)ApplicationModel.Instance.battleInfo.battle_type);

            info.Add("match_type", matchType);
            AdSDKManager.Instance.SendAnalyticsEvent(AdSDKAppEvent.MatchSearchStart, info);
		}

		public static void SendMatchSearchFail(string cause)
		{
            Dictionary<string, string> info = MakeDictWithCommonData();

            string matchType = GetMatchingtype((int)ApplicationModel.Instance.battleInfo.battle_type);

            info.Add("match_type", matchType);
			info.Add("caused_by", cause);
			AdSDKManager.Instance.SendAnalyticsEvent(AdSDKAppEvent.MatchSearchFail, info);
		}

		public static void SendMatchSearchSuccess(BattleStage battle)
		{
			ApplicationModel model = ApplicationModel.Instance;
			string matchId = model.battleInfo.battle_id;
            // An odd turn means this client moves first. For example, turn 1 gives "my" and turn 2
            // gives "op".
            string firstAttack = (battle.turn % 2) == 1 ? "my" : "op";

            Dictionary<string, string> info = MakeDictWithCommonData();

            string matchType = GetMatchingtype((int)ApplicationModel.Instance.battleInfo.battle_type);

            info.Add("match_type", matchType);
			info.Add("match_id", matchId.ToString());
            info.Add("first_turn", firstAttack);
			info.Add("uid_op", battle.opponent.uid.ToString());

			AdSDKManager.Instance.SendAnalyticsEvent(AdSDKAppEvent.MatchSearchSuccess, info);
		}

		/// <summary>
		/// The "obj" key is added only when a GameObject is passed. errorMassage must not be null,
		/// because ToString is called on it.
		/// </summary>
		public static void SendErrorClientPopup(int errortype, string errorMassage, GameObject obj = null)
		{
			Dictionary<string, string> info = MakeDictWithCommonData();

			info.Add("erro_code", errortype.ToString());
			info.Add("err_msg", errorMassage.ToString());
			if(obj != null)
			{
				info.Add("obj", obj.ToString());
			}

			AdSDKManager.Instance.SendAnalyticsEvent(AdSDKAppEvent.ErrorClientPopup, info);
		}

		/// <summary>
		/// Unlike the send methods, this sends match_type as the raw battle_type.ToString() instead
		/// of the GetMatchingtype label. It reads the champion from battle.you.
		/// </summary>
		private static Dictionary<string, string> MakeDictWithMatchData(BattleStage battle)
		{
			Dictionary<string, string> info = MakeDictWithCommonData();
			ApplicationModel model = ApplicationModel.Instance;
			ChampionInfo champInfo = battle.you.champion.championInfo;
			string matchId = model.battleInfo.battle_id;
			string matchType = model.battleInfo.battle_type.ToString();
			string heroId = champInfo.championMid.ToString();
			// hero_level is always the literal "0" here.
			string heroLv = "0";

			info.Add("match_id", matchId);
			info.Add("match_type", matchType);
			info.Add("hero_id", heroId);
			info.Add("hero_level", heroLv);

			return info;
		}

        /// <summary>
        /// Sends the payment.
        /// </summary>
        /// <param name="service">Service.</param>
        public static void SendPayment(BuyItemService service)
		{
			Dictionary<string, string> info = MakeDictWithCommonData();
			
			// Both values come from the request object the service sent, not from its response.
			info.Add("paid_for", service.request.productId);
            info.Add("price", service.request.price.ToString());

			AdSDKManager.Instance.SendAnalyticsEvent(AdSDKAppEvent.Payment, info);
		}

		/// <summary>
		/// Sends the cards get.
		/// </summary>
		/// <param name="itemList">Item list.</param>
		/// <param name="gainedBy">Gained by.</param>
		public static void SendCardsGet(List<ItemInfo> itemList, string gainedBy)
		{
            Dictionary<string, string> info = MakeDictWithCommonData();

            int amount = 0;
            string cardIds = string.Empty;
            foreach (ItemInfo item in itemList)
            {
                if (item.type == 1)
                {
                    amount += item.num;
                    // The empty check means a comma is placed only before the second and later
                    // entries.
                    cardIds += (cardIds == string.Empty) ? item.id.ToString() : "," + item.id.ToString();
					cardIds += "(" + item.num.ToString() + ")";
                }
            }
			
			info.Add("gained_by", gainedBy);
			info.Add("amount", amount.ToString());
			info.Add("card_ids", cardIds);

			AdSDKManager.Instance.SendAnalyticsEvent(AdSDKAppEvent.CardsGet, info);
		}

		/// <summary>
		/// Counts every card in the array, keyed by mid, in the same "mid(num)" comma format as the
		/// list overload.
		/// </summary>
		public static void SendCardsGet(CardInfo[] cardList, string gainedBy)
		{
			Dictionary<string, string> info = MakeDictWithCommonData();
			
			int amount = 0;
			string cardIds = string.Empty;
			foreach (CardInfo card in cardList)
			{
                amount += card.num;
                cardIds += (cardIds == string.Empty) ? card.mid.ToString() : "," + card.mid.ToString();
				cardIds += "(" + card.num.ToString() + ")";
			}
			
			info.Add("gained_by", gainedBy);
			info.Add("amount", amount.ToString());
			info.Add("card_ids", cardIds);
			
			AdSDKManager.Instance.SendAnalyticsEvent(AdSDKAppEvent.CardsGet, info);
		}

		/// <summary>
		/// card_ids is the comma-joined mids with no trailing comma. For example, mids 5, 7 give
		/// "5,7", and an empty deck gives "".
		/// </summary>
		public static void SendDeckChange(int deckNum, List<SendCardData> deckcard)
		{
			Dictionary<string, string> info = MakeDictWithCommonData();
			
			string cardIds = string.Empty;
			for(int i = 0; i < deckcard.Count; i++)
			{
				string mid = deckcard[i].mid.ToString();
				cardIds += mid;
				if(i != deckcard.Count-1)
				{
					cardIds += ",";
				}
			}
			
			info.Add("deck_num", deckNum.ToString());
			info.Add("card_ids", cardIds);
			
			AdSDKManager.Instance.SendAnalyticsEvent(AdSDKAppEvent.DeckChange, info);
		}

		private static Dictionary<string, string> MakeDictWithCommonData()
        {
            Dictionary<string, string> info = MakeDictWithNoUserID();

            ApplicationModel model = ApplicationModel.Instance;
            string userId = model.userInfo.userId.ToString();
            string userRank = model.userInfo.rating.ToString();
            string regTime = GameUtil.GetTimeStrFromTimeStamp(model.reg_time, "yyyy-MM-dd HH:mm:ss");

            // The nickname key carries the user ID string.
            info.Add("nickname", userId);
            info.Add("reg_time", regTime);
            info.Add("friends", "0");
            info.Add("rating", userRank);

            return info;
        }

        private static Dictionary<string, string> MakeDictWithNoUserID()
        {
            Dictionary<string, string> info = new Dictionary<string, string>();

            ApplicationModel model = ApplicationModel.Instance;
            string platform = model.deviceInfo.platform.ToString();
            string osVer = model.deviceInfo.osVer.ToString();
            string model1 = model.deviceInfo.deviceName;
            // DateTime.UtcNow is UTC, so this seconds count is true Unix time on any device.
            TimeSpan span = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // The cast to long truncates fractional seconds.
            long unixtime = (long)span.TotalSeconds;

            info.Add("device_type", platform);
            info.Add("os_version", osVer);
            info.Add("model", model1);
            info.Add("time", unixtime.ToString());

            return info;
        }

		/// <summary>
		/// Maps 1 to "Casual", 3 to "Dual" and 5 to "Practice". Any other type returns an empty
		/// string, which is then sent as match_type.
		/// </summary>
		private static string GetMatchingtype(int type)
		{
			string matchType = string.Empty;
			
			if (type == 1)
			{
				matchType = "Casual";
			}
			else if (type == 3)
			{
				matchType = "Dual";
			}
			else if (type == 5)
			{
				matchType = "Practice";
			}
			
			return matchType;
		}
	}
}
