/*
 * Champion record with win and lose counts and an enable flag. Its card properties all read
 * through baseCard. The default constructor leaves baseCard as a blank CardInfo until
 * InitFromMaster runs, which ApplicationModel's championInfoList setter does for every entry.
 */
using System;


namespace Zallezo
{
	public class ChampionInfo
	{
		public int win_count;
		public int lose_count;
		
		public int championMid;
		public int enable_flag;
		
		public CardInfo baseCard = new CardInfo();

		public ChampionInfo()
		{
		}

		public ChampionInfo(int championMid)
		{
			
			this.championMid = championMid;
			InitFromMaster();
		}

		public int mid
		{
			get
			{
				return baseCard.mid;
			}
		}

		public String name
		{
			get{
				return baseCard.name;
			}
		}

		public  int faction
		{
			get
			{
				return baseCard.faction;
			}
		}

		public int power
		{
			get{
				return baseCard.power;
			}
		}

		public int health
		{
			get{
				return baseCard.health;
			}
		}

		public string info
		{
			get{
				return baseCard.info;
			}
		}

		public string low_asset_name
		{
			get{
				return baseCard.low_asset_name;
			}
		}

		public string high_asset_name
		{
			get{
				return baseCard.high_asset_name;
			}
		}


		public string test_high_asset_name
		{
			get{
				
				return baseCard.test_high_asset_name;
			}
		}


		public void InitFromMaster()
		{
			// Replaces the whole baseCard object with the card LocalMasterManager returns for
			// championMid, so each forwarding property then reflects the master data.
			baseCard = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard(championMid);
		}
	}
}
