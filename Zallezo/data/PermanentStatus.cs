using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    [Serializable]
    public class PermanentStatus
    {
        /// <summary>
        /// Each status is stored as an int rather than a bool. Callers read the values, and this
        /// class attaches no meaning to them.
        /// </summary>
        public int silence;         // 封印状態
        public int hold;            // 毒
        public int noAttack;        // 攻撃不可状態
        public int noMove;          // 移動不可状態
        public int noActivate;      // 【起動】発動不可状態
        public int divineShield;    // 聖なる盾
        public int deffender;       // 守護
        public int firstAttack;     // 先手
        public int flying;          // 飛翔
        public int speedAttack;     // 疾走
        public int rearAttack;      // 背面攻撃
        public int doubleAttack;    // 連撃
        public int spellImmune;     // 魔法無効
        public int poisonAttack;    // 猛毒攻撃
        public int provoke;         // 挑発
        public int collapse;        // 倒壊
    }
}
