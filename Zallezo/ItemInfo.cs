/*
 * Describes an item by type, id and count. It is built empty, from a SellItemInfo shop entry or
 * from a quest reward row, and Clone copies all five fields into a new instance.
 */
using UnityEngine;

namespace Zallezo
{
    public class ItemInfo
    {
        public int type;
        public int id;
        public int num;
        public string name;
        public string comment;

        public ItemInfo() { }
        public ItemInfo(SellItemInfo siInfo)
        {
            type = siInfo.objectType;
            id = siInfo.objectId;
            num = siInfo.objectNum;
            name = siInfo.name;
			comment = siInfo.comment;
        }
        /// <summary>
        /// Reward rows carry no name or comment, so both stay null here.
        /// </summary>
        public ItemInfo(Entity_m_quest_reward.Param qrparam)
        {
            type = qrparam.object_type;
            id = qrparam.object_id;
            num = qrparam.object_num;
        }
        public ItemInfo Clone()
        {
            return new ItemInfo()
            {
                type = this.type,
                id = this.id,
                num = this.num,
                name = this.name,
                comment = this.comment
            };
        }
    }
}
