/*
 * Serializable record of eight int fields, one per keyword such as flying, double attack or poison
 * attack.
 */
using System;
using UnityEngine;

namespace Zallezo.data
{
    [System.Serializable]
    public class PermanentSpecific
    {
        public int deffender; //Deffender
        public int firstAttack; //FirstAttack
        public int flying; //Flying
        public int speedAttack; //Speed
        public int rearAttack; //Rear
        public int doubleAttack; //DoubleAttack
        public int spellImmune; //SpellImmune
        public int poisonAttack; //Poison
    }
}
