/*
 * Serializable holder whose only member is a list of ReplayPlayerInfo records.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// ローカルリプレイデータ
    /// </summary>
    [Serializable]
    public class ReplayNotifyGeneral
    {
        public List<ReplayPlayerInfo>    players;      //!< プレイヤー情報リスト
    }
}
