/*
 * One row of the battle list: Init keeps a battle entry and writes the first two players' names,
 * ratings and uids to the labels, and a click raises onClickItem with that same entry.
 */
using UnityEngine;

namespace Zallezo {
	public class MatchElement : MonoBehaviour
	{
		public UILabel name1;
		public UILabel rank1;
		public UILabel uid1;
		public UILabel name2;
		public UILabel rank2;
		public UILabel uid2;

		public delegate void OnClickItem(BattleInfoList battleInfo);

		public event OnClickItem onClickItem;

		private BattleInfoList _battleInfoList;
		
		public void Init(BattleInfoList battle)
		{
			_battleInfoList = battle;
			InitUI();
		}

		public void InitUI()
		{

			BattlePlayerInfo[] battlePlayerInfo = _battleInfoList.battlePlayerInfoList;

			// With fewer than two players the labels keep their prefab text; players past the
			// second are not shown.
			if (battlePlayerInfo.Length >=2)
			{
				name1.text = battlePlayerInfo[0].name;
				rank1.text = "Rank: " + battlePlayerInfo[0].rating.ToString();
				uid1.text = "Uid: " + battlePlayerInfo[0].uid.ToString();

				name2.text = battlePlayerInfo[1].name;
				rank2.text = "Rank: " + battlePlayerInfo[1].rating.ToString();
				uid2.text = "Uid: " + battlePlayerInfo[1].uid.ToString();
			}	
		}
		
		private void OnClick()
		{
			onClickItem(_battleInfoList);
		}

	}
}
