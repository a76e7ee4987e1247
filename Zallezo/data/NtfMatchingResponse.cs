/*
 * Type resolved for id 30000; adds a connection host, a port and a tutorial stage flag to
 * CommonResponse.
 */
using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    // マッチングNOTIFY
    [Serializable]
    public class NtfMatchingResponse : CommonResponse
    {
        public string     connect_ip;          //接続先IP
        public int        connect_port;        //接続先ポート
        public int        tutorialStage;       //!< ステージチュートリアル（チュートリアルの場合は1、ステージ対戦はそれ以外）
    }
}
