/*
 * Data holders for a battle id and its players, each with uid, name, title, rating and last-login
 * text.
 */
namespace Zallezo {
	public class BattleInfoList {
		public BattleInfoList() {

		}

		public BattlePlayerInfo[] battlePlayerInfoList{get; set;}
		public string battleId{get; set;}
	}

	public class BattlePlayerInfo {
		public BattlePlayerInfo() {

		}

		public int uid{get; set;}
		public string name{get; set;}
		public int title_id{get; set;}
		public int rating{get; set;}
		public string lastlogin{get; set;}
	}
}
