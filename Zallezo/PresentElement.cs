/*
 * Shows one received present. Init stores the PresentInfo, passes its item to the icon and writes
 * the item name, formatted time and reason into labels. The item properties read through the
 * stored record, so they need Init first.
 */
using UnityEngine;
using Zallezo.ProtocolService;

namespace Zallezo
{
    public class PresentElement : MonoBehaviour
    {
        PresentInfo _presentInfo;

        public UILabel itemNameLabel;
        public UILabel presentTimeLabel;
        public UILabel reasonLabel;
        public DrawnItemIcon icon;


        public int itemType {get {return _presentInfo.itemInfo.type;}}
        public int itemId {get {return _presentInfo.itemInfo.id;}}
        public int itemNum {get {return _presentInfo.itemInfo.num;}}

        public void Init(PresentInfo preInfo)
        {
            _presentInfo = preInfo;

            icon.Init(preInfo.itemInfo) ;

            itemNameLabel.text = preInfo.itemInfo.name;
            // Uses year-first date order and a 24-hour clock.
            presentTimeLabel.text = GameUtil.GetTimeStrFromTimeStamp(preInfo.presentTime, "yyyy/MM/dd HH:mm");
            reasonLabel.text = preInfo.reason;


        }

        string GetItemName()
        {
            string name;
            // Item type 1 takes its name from the card master by id; every other type uses a
            // generic item word.
            if (itemType == 1)
            {
                name = LocalMasterManager.Instance.GetCard(itemId).name;
            }
            else
            {
                name = GameWord.Item(itemType, UpperType.None);
            }

            return name;

        }
    }
}
