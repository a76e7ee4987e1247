/*
 * Empty CommonResponse subclass that DATA_DICT returns for protocol id 11005.
 */
using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    [Serializable]
    public class InviteBattleConfirmResponse : CommonResponse
    {
        //  対戦申請承諾拒否リスポンス
    }
}
