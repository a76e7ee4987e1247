/*
 * Data holder for an item offered for sale, built empty or copied from an ItemInfo.
 */
using UnityEngine;
namespace Zallezo
{
    //-----------------------------------------------------------------------------
    //  販売アイテム情報
    //-----------------------------------------------------------------------------
    public class SellItemInfo
    {
        public string productId;
        public string price;
        public string name;
        public string comment;
        public string publicity;
        public int eventType;
        public int objectType;
        public int objectId;
        public int objectNum;

        /// <summary>
        /// Both constructors preset price to the literal text "$0.00".
        /// </summary>
        public SellItemInfo()
        {
            price = "$0.00";
        }

        /// <summary>
        /// Copies name, comment, type, id and num. productId, publicity and eventType stay unset.
        /// </summary>
        public SellItemInfo(ItemInfo iInfo)
        {
            price = "$0.00";
            // A null ItemInfo yields an object with only the default price.
            if(iInfo != null)
            {
                name = iInfo.name;
                comment = iInfo.comment;
                objectType = iInfo.type;
                objectId = iInfo.id;
                objectNum = iInfo.num;
            }
        }
    }
}
