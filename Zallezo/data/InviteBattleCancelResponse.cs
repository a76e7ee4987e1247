/*
 * Serializable CommonResponse subclass that adds no fields of its own.
 */
using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    [Serializable]
    public class InviteBattleCancelResponse : CommonResponse
    {
        //  対戦申請キャンセルリスポンス
    }
}
