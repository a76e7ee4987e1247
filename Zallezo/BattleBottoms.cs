/*
 * Holds references assigned in the Unity inspector and has no behaviour of its own. Widgets
 * gathers the ground and character objects, the character slot, and the enchant, guard effect and
 * placeholder controllers. Help gathers a separate set of GameObjects. Both are exposed through
 * the public fields wgt and helpObject.
 */
using UnityEngine;
using System;

namespace Zallezo
{
    public class BattleBottoms : MonoBehaviour
    {
        [System.Serializable]
        public class Widgets
        {
            public GameObject          defaultGround;
            public GameObject          character;
            public GridCharacterSlot   characterSlot;
            public EnchantController   enchantController;
            public GuardEffectController guardEffectController;
            public BattlePlaceHolder   battlePlaceHolder;
        }

        [Serializable]
        public class Help
        {
            public GameObject Aspiroi;
            public GameObject Mana;
            public GameObject enemyMana;
            public GameObject Vangurd;
            public GameObject wing;
            public GameObject Gard;
            public GameObject Clock;
        }

        public Widgets       wgt;
        public Help          helpObject;
    }
}
