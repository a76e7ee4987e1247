/*
 * Request body for id 2001 whose one added member is a list of CardInfo entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// マリガン実行リクエスト（PRTID:2001使用）
    /// </summary>
    [Serializable]
    public class MulliganRequest : CommonRequest
    {
        public List<CardInfo>   cardList;       //!< マリガン対象のカードリスト(上限3）
    }
}
