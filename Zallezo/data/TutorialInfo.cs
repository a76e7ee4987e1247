/*
 * Serializable record of integer targeting fields and flags plus a list of TextInfo strings; every
 * field is public and no logic is attached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    [Serializable]
    public class TutorialInfo
    {
        public int                targetDcid;          //!< 対象となる場にいる生物もしくは手札のdcid
        public int                position;
        public int                abilityId;           //!< positionForcusのとき使用する
        public int                turnendFlag;
        public int                targetType;
        public int                targetValue;
        public int                longtapFlag;
        public int                targetArea;
        public List<TextInfo>     textList;            //!< チュートリアルシナリオで使用されるテキストリスト
    }
}
