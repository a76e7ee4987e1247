/*
 * Holds inspector-assigned references to the opponent's hand grid, mana display and return-hand
 * transform, exposed through wgt.
 */
using UnityEngine;
using System;

namespace Zallezo
{
    public class AnotherWorldBody : MonoBehaviour
    {
        [Serializable]
        public class Widgets
        {
            public CustomCardGrid3D opponentHands;
            public Mana3D           opponentManaNum;
            public Transform        opponentReturnHandTrans;
        }

        public Widgets wgt;
    }
}
