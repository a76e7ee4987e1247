/*
 * Exposes an inspector-assigned CardDetail3D through a serializable Widgets group. It has no
 * behaviour of its own.
 */
using UnityEngine;

namespace Zallezo
{
    public class ShopGetGem : MonoBehaviour
	{
        public Widgets wgt;
        [System.Serializable]
        public class Widgets
        {
            public CardDetail3D cardDetail3d;// カードのディティールキャッシュ型宣言
        }
    }
}
