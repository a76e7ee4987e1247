/*
 * Empty CommonResponse subclass that DATA_DICT returns for protocol id 30001.
 */
using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    [Serializable]
    public class NtfNotMatchResponse : CommonResponse
    {
        //  バトルデータ登録が失敗した場合、相手が切断した場合等のときに返ってくる
        //  このレスポンスが返ってきたら同じバトルの再マッチングを行う
    }
}
