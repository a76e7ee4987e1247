/*
 * Request body mapped to id 2099: a command number and the targets it acts on, on top of
 * CommonRequest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// チート情報変更・要求リクエスト（PRTID:2099使用）
    /// </summary>
    [Serializable]
    public class DebugCommandRequest : CommonRequest
    {
        public int                        command_no;        //!< コマンドＩＤ
        public List<TargetInfo>           targetInfoList;    //!< コマンド実行次の選択対象リスト
    }
}
