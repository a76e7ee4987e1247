/*
 * Defines the battle data classes kept on the client and the request sent from it.
 * ClientToServerHeader holds the request codes, and ClientToServerParam carries one request with
 * its header and lists of targets, cards and positions. The other classes mirror types in the data
 * namespace: constructors and SetInfo copy fields in from them, and ParseToServer and GetSendData
 * build new data objects going the other way. PermanentInfo adds checks over its icon flags and
 * status list. AbilityInfo looks up its ability type in master data through the LocalMasterManager
 * singleton.
 */
using System.Collections.Generic;
using Zallezo.data;


namespace Zallezo {
	/// <summary>
	/// Request header codes; Discard and Select share 31, so the two can't be told apart by value.
	/// </summary>
	public class ClientToServerHeader {
		/// <summary>
		/// The private constructor means the codes are only read as static fields. Because they are
		/// static readonly rather than const, they can't be used as case labels in a switch.
		/// </summary>
		private ClientToServerHeader() {}
		//手札引き直し
		public static readonly int Mulligan = 1;
		//スペル
		public static readonly int Spell = 11;
		//攻撃
		public static readonly int Attack = 12;
		//チャンピオンアビリティ
		public static readonly int ChampionAbility = 13;
		//アクティブアビリティ
		public static readonly int ActivatedAbility = 14;
		//ターン終了
		public static readonly int TurnEnd = 15;
		//捨て札(没)
		public static readonly int Discard = 31;
		//選択確認(共通)
		public static readonly int Select = 31;
		//護衛
		public static readonly int Guard = 32;
		//ラジオチャット
		public static readonly int RadioChat = 35;
		//選択確認（共通）
		public static readonly int SelectionConfirm = 36;
		//降参
		public static readonly int Concede = 51;
		//注視
		public static readonly int Focus = 61;
		//再開
		public static readonly int Resume = 70;
		//自動戦闘
		public static readonly int AutoBattle = 80;

		//移動
		public static readonly int MoveCreature = 90;

		//スペル可否チェック
		public static readonly int SpellCheck = 91;

		//移動可否チェック
		public static readonly int MoveCheck = 92;

		//デバッグ
		public static readonly int DebugCommand = 999;

	}
	public class ClientToServerParam {
		/// <summary>
		/// Creates all three lists empty rather than null, so callers can add to them straight
		/// away. Every other int field starts at 0.
		/// </summary>
		public ClientToServerParam(int header) {
			this.header = header;

			targetInfoList = new List<TargetInfo>();
			cardList = new List<DrawCardInfo>();
			positionList = new List<PositionInfo>();
		}

		public int header;
		public int dcid;
		public int pid;
		public int abilityId;
		public int historyId;
		public int position;
		public int turn;
		public int timeoutFlag;
		public List<TargetInfo> targetInfoList;
		public List<DrawCardInfo> cardList;
		public List<PositionInfo> positionList;
		public int chat_number;

		/// <summary>
		/// Defaults to 1, so a Select sends a commit unless the caller sets it otherwise.
		/// </summary>
		public int commitFlag = 1;
		public int seqId = 0;

		/// <summary>
		/// Builds a TargetInfo from the type and id, both defaulting to 0, appends it to
		/// targetInfoList and returns the new entry.
		/// </summary>
		public TargetInfo AddTargetInfo(int type = 0, int id = 0) {
			TargetInfo targetInfo = new TargetInfo(type, id);

			targetInfoList.Add(targetInfo);
			return targetInfo;
		}
	}
	[System.Serializable]
	public class CostInfo {
		public CostInfo() {}

		public CostInfo(int type, int val)
		{
			costType = type;
			this.val = val;
		}

		public int costType;
		public int val;

		/// <summary>
		/// Returns a new data.CostInfo holding copies of both ints, so later changes to this object
		/// don't reach it.
		/// </summary>
		public data.CostInfo GetSendData() {
			return new data.CostInfo() {costType = costType, val = val};
		}
	}
	[System.Serializable]
	public class DrawCardInfo {
		public int mid;
		public int dcid;
		public int manaCost;
		public int side;
		/// <summary>
		/// Every parameter is optional, so new DrawCardInfo() gives a card whose four fields are
		/// all 0.
		/// </summary>
		public DrawCardInfo(int mid = 0, int dcid = 0, int manaCost = 0, int side = 0) {
			this.mid = mid;
			this.dcid = dcid;
			this.manaCost = manaCost;
			this.side = side;
		}

		/// <summary>
		/// Copies the same four fields that SetInfo copies. A null info throws a
		/// NullReferenceException.
		/// </summary>
		public DrawCardInfo(data.CardInfo info) {
			mid = info.mid;
			dcid = info.dcid;
			manaCost = info.manaCost;
			side = info.side;
		}

		/// <summary>
		/// Overwrites all four fields of an existing instance, in place of building a new one.
		/// </summary>
		public void SetInfo(data.CardInfo info) {
			mid = info.mid;
			dcid = info.dcid;
			manaCost = info.manaCost;
			side = info.side;
		}

		/// <summary>
		/// Keeps the count and order of the input. An empty list gives an empty result, and a null
		/// list throws at the foreach.
		/// </summary>
		public static List<DrawCardInfo> ParseList(List<Zallezo.data.CardInfo> cardList) {
			List<DrawCardInfo> parseCardList = new List<DrawCardInfo>();
			foreach (Zallezo.data.CardInfo card in cardList) {
				parseCardList.Add(new DrawCardInfo(card));
			}
			return parseCardList;
		}

		/// <summary>
		/// Does the reverse of the data.CardInfo constructor, building a new data object from the
		/// four fields.
		/// </summary>
		public static Zallezo.data.CardInfo ParseToServer(DrawCardInfo card)
		{
			Zallezo.data.CardInfo cardInfo = new data.CardInfo();
			cardInfo.mid = card.mid;
			cardInfo.dcid = card.dcid;
			cardInfo.manaCost = card.manaCost;
			cardInfo.side = card.side;

			return cardInfo;
		}
	}
	public class HistoryInfo {
		public HistoryInfo() {}
		public HistoryInfo(data.HistoryInfo info) {
			side = info.side;
			message = info.message;
		}
		/// <summary>
		/// Overwrites side and message. The message string reference is shared with info, not
		/// copied.
		/// </summary>
		public void SetInfo(data.HistoryInfo info) {
			side = info.side;
			message = info.message;
		}
		public int side;
		public string message;
	}
	public class ManaInfo {
		public ManaInfo() {}
		/// <summary>
		/// Copies num and max from info, replacing whatever values were there before.
		/// </summary>
		public void SetInfo(data.ManaInfo info) {
			num = info.num;
			max = info.max;
		}

		public int num;
		public int max;
	}

	public class PermanentHistory {
		public int mid;
		public int dcid;
		public int pid;
		public int power;
		public int health;
		public int healthMax;
		public int side;

		public int diffParam;
		public int diffParamAttack;
		public int diffParamHealth;
		public int diffParamShield;
		public int paramType;
		/// <summary>
		/// Takes a snapshot of pinfo together with the supplied differences; diffHealth is stored
		/// in diffParamHealth. healthMax is not among the copied fields and keeps 0, and diffParam
		/// is set explicitly to 0.
		/// </summary>
		public PermanentHistory(PermanentInfo pinfo, int diffParamAttack, int diffHealth, int diffShield, int paramType) {
			mid = pinfo.mid;
			dcid = pinfo.dcid;
			pid = pinfo.pid;
			power = pinfo.power;
			side = pinfo.side;
			health = pinfo.health;
			permanentType = pinfo.permanentType;
			this.diffParamAttack = diffParamAttack;
			this.diffParamHealth = diffHealth;
			this.diffParamShield = diffShield;
			this.paramType = paramType;
			this.diffParam = 0;
		}
		/// <summary>
		/// Leaves every field at 0 for callers that fill them in one by one.
		/// </summary>
		public PermanentHistory() {}
		public int permanentType;
	}

	[System.Serializable]
	public class PermanentInfo {
		public PermanentInfo() {}

		/// <summary>
		/// Copies the scalar fields. Each list is converted through its ParseList when present and
		/// replaced by an empty list when null, so after this constructor HasStatus and
		/// GetStatusValue never see a null statusList. The parameterless constructor leaves all
		/// three lists null.
		/// </summary>
		public PermanentInfo(data.PermanentInfo info) {
			side = info.side;
			pid = info.pid;
			active = info.active;
			power = info.power;
			tempPower = info.tempPower;
			health = info.health;
			healthMax = info.healthMax;
			tempHealth = info.tempHealth;
			mid = info.mid;
			dcid = info.dcid;
			permanentType = info.permanentType;
			iconType = info.iconType;
			guardTarget = info.guardTarget;

			position = info.position;

			abilityList = (info.abilityList != null) ? AbilityInfo.ParseList(info.abilityList) : new List<AbilityInfo>();
			statusList = (info.statusList != null) ? StatusInfo.ParseList(info.statusList) : new List<StatusInfo>();
			specificList = (info.specificList != null) ? SpecificInfo.ParseList(info.specificList) : new List<SpecificInfo>();
		}
		/// <summary>
		/// Clears values for enchant display; side, pid and lists stay as they are.
		/// </summary>
		public void HideParamForEnchant() {
			// dcid, position, tempPower, tempHealth, permanentType and iconType are also left
			// unchanged.
			power = 0;
			health = 0;
			healthMax = 0;
			mid = 0;
		}
		public int side;
		public int pid;
		public int active;
		public int power;
		public int tempPower;
		public int health;
		public int healthMax;
		public int tempHealth;
		public int mid;
		public int dcid;
		public int position;
		public int permanentType;
		public int guardTarget;
		public int iconType;
		public List<AbilityInfo> abilityList;
		public List<StatusInfo> statusList;
		public List<SpecificInfo> specificList;

	    /// <summary>
	    /// Returns true only when active is exactly 1; 0, 2 or any other value gives false. It is
	    /// virtual, so a subclass may redefine it.
	    /// </summary>
	    public virtual bool IsActive {
	        get {
	            return (active == 1) ? true : false;
	        }
	    }

		/// <summary>
		/// iconType 3 turns on both icons, 1 only the static icon, 2 only the activated icon.
		/// </summary>
		public bool hasStaticIcon {
			get {
				// Worked values: iconType 0 or 4 gives false from both properties, 1 gives true
				// here only, and 3 gives true here and from hasActivatedIcon.
				return iconType == 1 || iconType == 3 ? true : false;
			}
		}

		public bool hasActivatedIcon {
			get {
				return iconType == 2 || iconType == 3 ? true : false;
			}
		}

		/// <summary>
		/// For key 2001 the value has to match as well, default 0; for any other key only the key
		/// counts.
		/// </summary>
		public bool HasStatus(int key, int value = 0) {
			// Example: HasStatus(2001) matches only an entry with statusValue 0, while
			// HasStatus(2001, 5) needs statusValue 5. For any other key the value argument is
			// ignored, so HasStatus(k, 5) is true whatever value is stored for k.
			if (key == 2001) {
				return statusList.Exists(a => a.statusKey == key && a.statusValue == value);
			}
			return statusList.Exists(a => a.statusKey == key);
		}

		/// <summary>
		/// Returns the value of the first match, or 0 when the key is missing, so a missing key and
		/// a stored 0 look the same.
		/// </summary>
		public int GetStatusValue(int key) {
			// Exists and then Find walk the list twice. When a key appears more than once, Find
			// returns the earliest entry.
			if (statusList.Exists(a => a.statusKey == key)) {
				return statusList.Find(a => a.statusKey == key).statusValue;
			}
			return 0;
		}

	}
	public class PermanentSpecific {
		public PermanentSpecific() {}
		/// <summary>
		/// Copies the eight flag ints one for one from the data object.
		/// </summary>
		public PermanentSpecific(data.PermanentSpecific specific) {
			deffender = specific.deffender;;
			firstAttack = specific.firstAttack;;
			flying = specific.flying;;
			speedAttack = specific.speedAttack;;
			rearAttack = specific.rearAttack;;
			doubleAttack = specific.doubleAttack;;
			spellImmune = specific.spellImmune;;
			poisonAttack = specific.poisonAttack;
		}

		public int deffender;
		public int firstAttack;
		public int flying;
		public int speedAttack;
		public int rearAttack;
		public int doubleAttack;
		public int spellImmune;
		public int poisonAttack;
	}
	public class PermanentStatus {
		public PermanentStatus() {}
		/// <summary>
		/// Copies every field except provoke, which is not among the copied fields and stays 0.
		/// </summary>
		public PermanentStatus(data.PermanentStatus status) {
			silence = status.silence;
			hold = status.hold;
			noAttack = status.noAttack;
			noMove = status.noMove;
			noActivate = status.noActivate;
			divineShield = status.divineShield;


			deffender = status.deffender;;
			firstAttack = status.firstAttack;;
			flying = status.flying;;
			speedAttack = status.speedAttack;;
			rearAttack = status.rearAttack;;
			doubleAttack = status.doubleAttack;;
			spellImmune = status.spellImmune;;
			poisonAttack = status.poisonAttack;;
			collapse = status.collapse;
		}

		public int silence;
		public int hold;
		public int noAttack;
		public int noMove;
		public int noActivate;
		public int divineShield;

		public int deffender;
		public int firstAttack;
		public int flying;
		public int speedAttack;
		public int rearAttack;
		public int doubleAttack;
		public int spellImmune;
		public int poisonAttack;
		public int provoke;
		public int collapse;
	}
	public class PlayerInfo {
		public PlayerInfo() {}
		/// <summary>
		/// The data object's user_id field is stored in uid; all the other fields keep their names.
		/// </summary>
		public void SetInfo(data.PlayerInfo info) {
			lp = info.lp;
			championMid = info.championMid;
			uid = info.user_id;
			dcid = info.dcid;
			mid = info.mid;
			name = info.name;
		}

		public int lp;
		public int championMid;
		public int uid;
		public int dcid;
		public int mid;
		public string name;
	}
	[System.Serializable]
	public class PositionInfo {
		/// <summary>
		/// With no argument this gives position 0; status always starts at 0 with this constructor.
		/// </summary>
		public PositionInfo(int position = 0) {
			this.position = position;
			this.status = 0;
		}

		/// <summary>
		/// Unlike SetInfo, this copies status as well as position.
		/// </summary>
		public PositionInfo(data.PositionInfo info) {
			position = info.position;
			status = info.status;
		}

		/// <summary>
		/// Copies position only; status keeps its earlier value.
		/// </summary>
		public void SetInfo(data.PositionInfo info) {
			position = info.position;
		}

		public int position;
		public int status;

		/// <summary>
		/// Converts each entry with the copying constructor, so status is kept. A null list throws
		/// at the foreach.
		/// </summary>
		public static List<PositionInfo> ParseList(List<data.PositionInfo> infoList) {
			List<PositionInfo> parseCardList = new List<PositionInfo>();
			foreach (data.PositionInfo card in infoList) {
				parseCardList.Add(new PositionInfo(card));
			}
			return parseCardList;
		}

		/// <summary>
		/// Sends both position and status back, building a new data.PositionInfo.
		/// </summary>
		public static data.PositionInfo ParseToServer(PositionInfo info)
		{
			data.PositionInfo pinfo = new data.PositionInfo();
			pinfo.position = info.position;
			pinfo.status = info.status;

			return pinfo;
		}
	}

	[System.Serializable]
	public class AbilityInfo {
		public AbilityInfo() {}
		/// <summary>
		/// Copies the id, the enabled flag and the three cost values from the data object.
		/// </summary>
		public AbilityInfo(data.AbilityInfo info) {
			abilityId = info.abilityId;
			enabled = info.enabled;
			manaCost = info.manaCost;
			powerCost = info.powerCost;
			healthCost = info.healthCost;
		}

		public int abilityId;
		public int enabled;
		public int manaCost;
		public int powerCost;
		public int healthCost;

		public static List<AbilityInfo> ParseList(List<data.AbilityInfo> abilityList) {
			List<AbilityInfo> parseList = new List<AbilityInfo>();
			foreach (data.AbilityInfo ability in abilityList) {
				parseList.Add(new AbilityInfo(ability));
			}
			return parseList;
		}

		/// <summary>
		/// Any ability type besides None and Activated counts here; an ability the master data
		/// doesn't know gives false from this and from IsActivated.
		/// </summary>
		public bool IsStaticOrTriggered() {
			// Looks up the ability in master data again on every call; nothing is cached on this
			// object.
			AbilityBootInfo info = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetAbilityBootInfo(abilityId);
			if (info == null) {
				return false;
			}
			if (info.abilityType != AbilityType.None && info.abilityType != AbilityType.Activated) {
				return true;
			}
			return false;
		}

		public bool IsActivated() {
			// Returns true only for AbilityType.Activated. Together with IsStaticOrTriggered this
			// means an ability of type None gives false from both methods.
			AbilityBootInfo info = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetAbilityBootInfo(abilityId);
			if (info == null) {
				return false;
			}
			if (info.abilityType == AbilityType.Activated) {
				return true;
			}
			return false;
		}
	}
}
