/*
 * Master data: format and source
 *
 * The master data is a set of tables, one CSV file per table, named after the table:
 *   m_card.csv, m_card_effect.csv, m_creator.csv, m_direct.csv, m_direct_vfx.csv,
 *   m_quest.csv, m_quest_reward.csv, m_basic_deck.csv
 * The game server names their folder in GameStart's masterCsvUrl (ApplicationModel.masterCsvUrl);
 * DownloadMasterCsv(masterCsvUrl) fetches "<masterCsvUrl>/<table>.csv" for every table, loads each
 * one and keeps it as the local copy under "<persistentDataPath>/master/<table>.csv". Awake loads
 * the local copies, so data fetched once is there on the next start. A table that fails to fetch
 * or to read keeps what was loaded before.
 *
 * Each file: UTF-8 text, first row the column names, then one row per record, cells separated by
 * commas. The column names are the field names of the table's Param class (Entity_m_*.Param);
 * columns in any order, unknown columns are skipped, a missing or empty cell is 0 / empty. Numbers
 * are plain decimal text (1 or 0 for a flag). A cell holding commas is put in double quotes, a
 * quote inside it doubled; a cell cannot hold a line break.
 *
 * For GetCard(101) to find a card, m_card.csv must hold a header naming at least mid and a row with
 * mid 101, e.g.
 *   mid,name_en,info_en,flavor_text,asset_name,token,rarity,spell_type,series,faction,mana_cost,power,health,tribe,creator_id,icon_type
 *   101,Stone Guard,"Guard, then draw.",,c101,0,1,1,0,1,2,2,3,0,1,0
 * m_basic_deck.csv holds one row per card kind of a ready-made deck:
 *   deck_no,deck_name,champion_mid,mid,num
 * m_quest.csv: quest_id,quest_type,name_en,comment_en (quest_type 1 is an adventure quest);
 * m_quest_reward.csv: quest_id,object_type,object_id,object_num.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Zallezo.csv;

namespace Zallezo
{
	/// <summary>
	/// Holds the master tables and answers the look-ups by id that the game makes on them.
	/// </summary>
	public class LocalMasterManager : MonoBehaviourSingleton<LocalMasterManager>
	{
		public class MasterData
		{
			public Entity_m_card m_card = new Entity_m_card();
			public Entity_m_card_effect m_card_effect = new Entity_m_card_effect();
			public Entity_m_creator m_creator = new Entity_m_creator();
			public Entity_m_direct m_direct = new Entity_m_direct();
			public Entity_m_direct_vfx m_direct_vfx = new Entity_m_direct_vfx();
			public Entity_m_quest m_quest = new Entity_m_quest();
			public Entity_m_quest_reward m_quest_reward = new Entity_m_quest_reward();
			public Entity_m_basic_deck m_basic_deck = new Entity_m_basic_deck();
		}

		public static readonly string[] tableNames = {
			"m_card", "m_card_effect", "m_creator", "m_direct", "m_direct_vfx", "m_quest", "m_quest_reward", "m_basic_deck"
		};

		private MasterData master = new MasterData();

		public override void Awake()
		{
			base.Awake();
			DontDestroyOnLoad(gameObject);
			foreach (string tableName in tableNames) {
				LoadLocalData(tableName);
			}
		}

		// --------------------------------------------------
		// Loading

		/// <summary>
		/// Fetches every table from the master folder, loads it and keeps it locally.
		/// </summary>
		public IEnumerator DownloadMasterCsv(string masterCsvUrl)
		{
			string baseUrl = masterCsvUrl.TrimEnd('/');
			foreach (string tableName in tableNames) {
				WWW www = new WWW(baseUrl + "/" + tableName + ".csv");
				while (!www.isDone) {
					yield return null;
				}
				if (!string.IsNullOrEmpty(www.error)) {
					Debug.LogWarning("master " + tableName + " not fetched: " + www.error);
				}
				else if (SetTable(tableName, www.text)) {
					SaveLocalData(tableName, www.text);
				}
				www.Dispose();
			}
		}

		/// <summary>
		/// Reloads one table (e.g. "m_direct") from its local copy.
		/// </summary>
		public void LoadLocalDataInEditor(string tableName)
		{
			LoadLocalData(tableName);
		}

		public static string LocalDataPath(string tableName)
		{
			return Application.persistentDataPath + "/master/" + tableName + ".csv";
		}

		public static void SaveLocalData(string tableName, string csvText)
		{
			string path = LocalDataPath(tableName);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, csvText);
		}

		private void LoadLocalData(string tableName)
		{
			string path = LocalDataPath(tableName);
			if (File.Exists(path)) {
				SetTable(tableName, File.ReadAllText(path));
			}
		}

		private bool SetTable(string tableName, string csvText)
		{
			try {
				switch (tableName) {
				case "m_card": master.m_card.param = CsvTable.Parse<Entity_m_card.Param>(csvText); break;
				case "m_card_effect": master.m_card_effect.param = CsvTable.Parse<Entity_m_card_effect.Param>(csvText); break;
				case "m_creator": master.m_creator.param = CsvTable.Parse<Entity_m_creator.Param>(csvText); break;
				case "m_direct": master.m_direct.param = CsvTable.Parse<Entity_m_direct.Param>(csvText); break;
				case "m_direct_vfx": master.m_direct_vfx.param = CsvTable.Parse<Entity_m_direct_vfx.Param>(csvText); break;
				case "m_quest": master.m_quest.param = CsvTable.Parse<Entity_m_quest.Param>(csvText); break;
				case "m_quest_reward": master.m_quest_reward.param = CsvTable.Parse<Entity_m_quest_reward.Param>(csvText); break;
				case "m_basic_deck": master.m_basic_deck.param = CsvTable.Parse<Entity_m_basic_deck.Param>(csvText); break;
				default:
					Debug.LogWarning("unknown master table " + tableName);
					return false;
				}
			}
			catch (FormatException e) {
				Debug.LogError("master " + tableName + " not loaded: " + e.Message);
				return false;
			}
			return true;
		}

		// --------------------------------------------------
		// Look-ups

		/// <summary>
		/// A new CardInfo from the card's master row, or null for an unknown mid.
		/// </summary>
		public CardInfo GetCard(int mid, int num = 0)
		{
			Entity_m_card.Param param = master.m_card.param.Find(a => a.mid == mid);
			if (param == null) {
				return null;
			}
			CardInfo info = new CardInfo(mid, num);
			info.SetDataFromMaster(param);
			return info;
		}

		public List<CardInfo> GetAllCard()
		{
			List<CardInfo> list = new List<CardInfo>();
			foreach (Entity_m_card.Param param in master.m_card.param) {
				CardInfo info = new CardInfo(param.mid, 0);
				info.SetDataFromMaster(param);
				list.Add(info);
			}
			return list;
		}

		/// <summary>
		/// The champion whose card is championMid, or null when the card is unknown.
		/// </summary>
		public ChampionInfo GetChampion(int championMid)
		{
			if (!master.m_card.param.Exists(a => a.mid == championMid)) {
				return null;
			}
			return new ChampionInfo(championMid);
		}

		/// <summary>
		/// The card's faction, 0 for an unknown mid.
		/// </summary>
		public int GetFaction(int mid)
		{
			Entity_m_card.Param param = master.m_card.param.Find(a => a.mid == mid);
			return (param == null) ? 0 : param.faction;
		}

		internal SpellType GetSpellType(int mid)
		{
			Entity_m_card.Param param = master.m_card.param.Find(a => a.mid == mid);
			return (param == null) ? SpellType.None : (SpellType)param.spell_type;
		}

		public Entity_m_quest.Param GetQuest(int questId)
		{
			return master.m_quest.param.Find(a => a.quest_id == questId);
		}

		public List<Entity_m_quest_reward.Param> GetQuestReward(int questId)
		{
			return master.m_quest_reward.param.FindAll(a => a.quest_id == questId);
		}

		public CreatorInfo GetCreatorInfo(int creatorId)
		{
			return new CreatorInfo(creatorId, master);
		}

		public DirectInfo GetDirectInfo(int directId)
		{
			return new DirectInfo(directId, master);
		}

		/// <summary>
		/// One DirectInfo per direct_id, in the order the ids first appear.
		/// </summary>
		public List<DirectInfo> GetAllDirectInfo()
		{
			List<DirectInfo> list = new List<DirectInfo>();
			foreach (Entity_m_direct.Param param in master.m_direct.param) {
				int directId = param.direct_id;
				if (!list.Exists(a => a.directId == directId)) {
					list.Add(new DirectInfo(directId, master));
				}
			}
			return list;
		}

		public DirectVfxInfo GetVfxInfo(int vfxId)
		{
			return new DirectVfxInfo(vfxId, master);
		}

		public List<DirectVfxInfo> GetAllVfxInfo()
		{
			List<DirectVfxInfo> list = new List<DirectVfxInfo>();
			foreach (Entity_m_direct_vfx.Param param in master.m_direct_vfx.param) {
				list.Add(new DirectVfxInfo(param.vfx_id, master));
			}
			return list;
		}

		public AbilityBootInfo GetAbilityBootInfo(int abilityId)
		{
			return new AbilityBootInfo(abilityId, master);
		}

		/// <summary>
		/// The ready-made deck deckNo (also its deckId), or null when no row has that deck_no.
		/// </summary>
		public DeckInfo GetBasicDeckInfo(int deckNo)
		{
			List<Entity_m_basic_deck.Param> rows = master.m_basic_deck.param.FindAll(a => a.deck_no == deckNo);
			if (rows.Count == 0) {
				return null;
			}
			DeckInfo deck = new DeckInfo();
			deck.deckId = deckNo;
			deck.deckName = rows[0].deck_name;
			deck.championMid = rows[0].champion_mid;
			List<CardInfo> cards = new List<CardInfo>();
			foreach (Entity_m_basic_deck.Param row in rows) {
				cards.Add(new CardInfo(row.mid, row.num));
			}
			deck.cardInfoList = cards.ToArray();
			return deck;
		}
	}
}
