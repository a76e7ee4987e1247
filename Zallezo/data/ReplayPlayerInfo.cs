/*
 * One entry inside ReplayNotifyGeneral.players: side and champion id, plus the hand as a list of
 * plain integer card ids.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// ログインプレイヤー情報（要素）
    /// </summary>
    [Serializable]
    public class ReplayPlayerInfo
    {
        public int           side;              //!< サイド
        public int           championMid;       //!< チャンピオンＩＤ
        //  ※ハンド0～4カードの識別ID
        public List<int>    cardList;          //!< 手札カードリスト
    }
}
