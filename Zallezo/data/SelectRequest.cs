/*
 * Request body for id 2007 carrying the chosen cards and cells as CardInfo and PositionInfo lists,
 * plus a commit flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// 選択効果リクエスト（PRTID:2007使用）
    /// </summary>
    [Serializable]
    public class SelectRequest : CommonRequest
    {
        public List<CardInfo>           cardList;      //!< 対象となるカードＩＤリスト
        public List<PositionInfo>       positionList;  //!< 対象となるセルＩＤリスト
        public int                      commitFlag;    //!< 確定フラグ
    }
}
