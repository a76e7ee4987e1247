/*
 * Groups SelectData entries under a list type and a list number; each entry holds its own choices
 * and selection bounds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// 選択対象情報
    /// </summary>
    [Serializable]
    public class SelectInfo
    {
        public int                  listType;          //!< リスト種別
        public int                  listNo;            //!< リスト番号
        public List<SelectData>     selectDataList;    //!< 選択対象リスト
    }
}
