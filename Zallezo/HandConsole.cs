/*
 * Holds a serializable Widgets bundle of scene references, exposed through wgt: the hand card
 * grid, mana display, console mirror and its animator, return-hand transform, deck gems controller
 * and help mana transform.
 */
using UnityEngine;
using System;

namespace Zallezo
{
    public class HandConsole : MonoBehaviour
    {
        public Widgets wgt;
		public HandConsole() :base() {}
	
        [Serializable]
        public class Widgets
        {
            public CustomCardGrid3D yourHands;
            public Mana3D yourManaNum;
            public GameObject consoleMirror;
            public Animator consoleMirrorAnim;
            public Transform yourReturnHandTrans;
            public InitDeckGemsController initDeckGemsController;
            public Transform manaTransForHelp;
        }
    }
}
