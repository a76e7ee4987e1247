/*
 * Request body DATA_DICT maps to id 2005, adding a creature pid and an ability id to
 * CommonRequest.
 */
using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// 【起動】カード識別子リクエスト（PRTID:2005使用）
    /// </summary>
    [Serializable]
    public class ActivatedAbilityRequest : CommonRequest
    {
        public int    pid;            //!< 対象生物ID
        public int    abilityId;      //!< 使用【起動】のカードＩＤ
    }
}
