/*
 * Request body for id 1007, not derived from CommonRequest; ParserFactory maps the matching
 * response id 11007 to MatchingResponse.
 */
using System;
using UnityEngine;
using Zallezo;
using Zallezo.data;

namespace Zallezo.data
{
    /// <summary>
    /// チュートリアルマッチングリクエスト（PRTID:1007使用）
    /// </summary>
    [Serializable]
    public class TutorialMatchingRequest
    {
        public int  user_id;          //!< ユーザーＩＤ（E.G.:10000）
        public int  tutorialStage;    //!< ステージチュートリアル（チュートリアルの場合は1、ステージ対戦はそれ以外）
        public int  mode;             //!< モード（0か1のみ指定可。0でカードラスト②、1で歴史カード（ドラゴン族＋ドラゴンスレイヤー族）。それ以外の値が来たらエラーとする）
    }
}
