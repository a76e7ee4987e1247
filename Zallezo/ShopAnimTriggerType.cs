/*
 * Names of the Animator trigger parameters used by the shop animations, kept in one place so
 * SetTrigger calls pass matching strings.
 */
using UnityEngine;

namespace Zallezo
{
    public class ShopAnimTriggerType
    {
        /// <summary>
        /// These are mutable static fields, not constants, so any assignment changes the name every
        /// caller sends.
        /// </summary>
        public static string None = "Trg_None";
        public static string Open = "Trg_Open";
        public static string Idle = "Trg_Idle";
        public static string Select = "Trg_Select";
        public static string SelectYes = "Trg_SelectYes";
        public static string SelectNo = "Trg_SelectNo";
        public static string ReceiveEnd = "Trg_ReceiveEnd";
        public static string Give = "Trg_Give";
        public static string Close = "Trg_Close";
        public static string Skip = "Trg_Skip";
    }
}
