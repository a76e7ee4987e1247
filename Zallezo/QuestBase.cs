    /*
     * Fills in one quest card. Init stores the QuestInfo and calls SetObject when QuestNum is 0 to
     * 3; any other value leaves the card unset. SetObject looks up master data by questId for the
     * name, comment, icon and rewards, and shows the local end time for ADVENTURE quests that have
     * a future endTime. It then writes the progress text and scales the achievement bar by
     * nowCount / clearCount, capped at 1. OnClickBtn fires the assigned handler once.
     */
    using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zallezo
{
    public class QuestBase : MonoBehaviour
    {
        public UILabel number;
        public UISprite achievement;
        public UILabel endTime;
        public UISprite QuestIcon;

        public UILabel QuestContent;
        public UILabel QuestDescription;

        public List<DrawnItemIcon> itemIconList;

        private QuestInfo _questInfo;
        public QuestInfo questInfo { get { return _questInfo; } }

        public ClickHandler onClickBtn;

		private Entity_m_quest.Param questDetail;
		private List<Entity_m_quest_reward.Param> questItemDetail;
		
        /// <summary>
        /// Captured when the component is created, and used as the reference point when checking
        /// whether the end time is still ahead.
        /// </summary>
        private DateTime now = DateTime.Now;
		private DateTime UNIX_EPOCH = new DateTime(1970, 1 , 1 ,0, 0, 0, DateTimeKind.Utc); //UnixTimeの起点

        void Awake()
        {
        }

        public void Init(QuestInfo quest , bool isShowBtn = true , int QuestNum = 0)
        {
			
			if (QuestNum == 0) {
				_questInfo	= quest;
	            SetObject();
			}
			else if (QuestNum == 1) {
				_questInfo	= quest;
				SetObject();
			}
			
			else if (QuestNum == 2) {
				_questInfo	= quest;
				SetObject();
			}
			else if (QuestNum == 3) {
				_questInfo	= quest;
				SetObject();
			}
		}

        public void OnClickBtn()
        {
            if (onClickBtn != null)
            {
                onClickBtn(this);
                // Cleared after firing, so repeat clicks do nothing until a new handler is
                // assigned.
                onClickBtn = null;
            }
        }
        
        void SetObject()
        {
			questDetail	= MonoBehaviourSingleton<LocalMasterManager>.Instance.GetQuest(_questInfo.questId);
			questItemDetail	= MonoBehaviourSingleton<LocalMasterManager>.Instance.GetQuestReward(_questInfo.questId);

			if ( questDetail != null ) {
				QuestContent.text		= questDetail.name_en;
				QuestDescription.text	= questDetail.comment_en;

				// 専用クエストのみイベント用アイコンにする
				if (Entity_m_quest.QuestType.ADVENTURE == (Entity_m_quest.QuestType)questDetail.quest_type) {
					QuestIcon.spriteName	= "quest_icon_event";
				}
				else {
					QuestIcon.spriteName	= "quest_icon_stationary";
				}

				endTime.text			= string.Empty;
				// An endTime of 0 or less means no deadline, and the label stays empty.
				if ( Entity_m_quest.QuestType.ADVENTURE == (Entity_m_quest.QuestType)questDetail.quest_type && _questInfo.endTime > 0 ) {
					// 専用クエストかつ期限があったら 
					DateTime endTimeDataTime = FromUnixTime(_questInfo.endTime);
					if ( endTimeDataTime > now ) {
						// Splits the formatted date on commas and joins the pieces back together,
						// which drops any commas the culture format added.
						string[] endTimeStr	= endTimeDataTime.ToString().Split( ',' );
						foreach (string date in endTimeStr) {
							endTime.text	+= date;
						}
					}
				}
				
			}
			
			int count = 0;
			// The i-th reward fills itemIconList[i]; icons past the reward count stay as the
			// prefab left them.
			foreach( Entity_m_quest_reward.Param param in questItemDetail ) {
				ItemInfo item	= new ItemInfo( param );
				
				itemIconList[count].gameObject.SetActive( true );
				itemIconList[count].Init( item );
				
				count++;
			}
			number.text		= _questInfo.nowCount.ToString() + "/" + _questInfo.clearCount.ToString();
			
			string questkey	= "quest_" + _questInfo.questId.ToString();

			Vector3 scale	= achievement.transform.localScale;
			scale.y			= 1.0f;
			scale.z			= 1.0f;
			// nowCount 0 gives 0 without dividing; 3 of 5 gives 0.6; 7 of 5 would give 1.4 and is
			// clamped to 1.
			if ( _questInfo.nowCount == 0 ) {
				scale.x	= 0.0f;
			}
			else {
				scale.x			= (float)_questInfo.nowCount / (float)_questInfo.clearCount;
				if ( scale.x > 1.0f ) {
					scale.x = 1.0f;
				}
			}
			
			achievement.transform.localScale	= scale;
			
        }
		/// <summary>
		/// For example, 86400 becomes 1970-01-02 00:00 UTC, converted to the device's local time.
		/// </summary>
		private DateTime FromUnixTime(int unixTime) {
			// UnixTime→DateTime: 起点のDateTimeに秒数を足す
			return UNIX_EPOCH.AddSeconds(unixTime).ToLocalTime();
		}

        public delegate void ClickHandler(QuestBase qbase);
    }
}
