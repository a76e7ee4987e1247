/*
 * Empty CommonResponse subclass that DATA_DICT returns for protocol id 11004.
 */
using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    [Serializable]
    public class InviteBattleResponse : CommonResponse
    {
        //  対戦申請リスポンス
    }
}
