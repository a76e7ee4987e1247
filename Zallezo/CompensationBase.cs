/*
 * Holds the display widgets for one quest compensation entry and keeps the QuestInfo handed to
 * Init, exposing it read-only through questInfo. Init stores the quest before it calls SetObject,
 * so anything SetObject reads from _questInfo is already set. FromUnixTime turns a server
 * timestamp in seconds into local time.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zallezo{
    public class CompensationBase : MonoBehaviour
    {
        public UILabel CompensationTime;
        public UISprite CompensationIcon;
        public UILabel CompensationDescription;

        public GameObject item1;
        public GameObject item2;
        public GameObject item3;

        public UILabel itemNum1;
        public UILabel itemNum2;
        public UILabel itemNum3;

        public UISprite itemImage1;
        public UISprite itemImage2;
        public UISprite itemImage3;
        private System.DateTime UNIX_EPOCH = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);

        QuestInfo _questInfo;
        Entity_m_quest.Param questDetail;
        List<Entity_m_quest_reward.Param> questItemDetail;

        public QuestInfo questInfo{get{return _questInfo;}}

        private void Awake()
        {
        }
        public void Init(QuestInfo quest, bool isShowBtn = true)
        {
            _questInfo = quest;
            SetObject();
        }


        public void OnClickBtn()
        {

        }

        void SetObject()
        {
        }

        System.DateTime FromUnixTime(int unixTime)
        {
            // Adds the seconds to midnight UTC of UNIX_EPOCH, then converts to the device's time
            // zone; for example 86400 gives one day after UNIX_EPOCH, shown as local time.
            return UNIX_EPOCH.AddSeconds(unixTime).ToLocalTime();
        }



    }
}
