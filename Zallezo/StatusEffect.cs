/*
 * Data-only component that pairs a status effect kind with its Animator and has no behaviour of
 * its own.
 */
using UnityEngine;

namespace Zallezo
{
	public class StatusEffect : MonoBehaviour {
		public enum statusEffectType
		{
			divineShield,       // 神の盾の効果中を示すEffect 
			spellImmune,        // 魔法を打ち消すEffect
		};
		public Animator animatorObject;  // StatusEffect生成時にAnimatorを設定する
		public statusEffectType statusType;
	}
}
