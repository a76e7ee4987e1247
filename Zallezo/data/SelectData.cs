/*
 * One choice group inside SelectInfo.selectDataList: the selection count with its lower and upper
 * bounds, and the CardInfo options to choose from.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// 選択対象情報（要素）
    /// </summary>
    [Serializable]
    public class SelectData
    {
        public int                  selectNum;         //!< 選択数
        public int                  selectNumMin;      //!< 選択数(MIN)
        public int                  selectNumMax;      //!< 選択数(MAX)
        public List<CardInfo>       cardList;          //!< 選択肢リスト
    }
}
