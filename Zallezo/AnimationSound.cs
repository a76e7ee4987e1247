/*
 * Lets animation events play a one-shot sound effect through the shared SoundManager, doing
 * nothing when no manager exists or playing is switched off.
 */
using UnityEngine;

namespace Zallezo
{
    /// <summary>
    /// アニメーション中に効果音を鳴らす
    /// </summary>
    public class AnimationSound : MonoBehaviour
    {
        public bool playable = true;

        public void PlaySound(SePattern pattern)
        {
            if (SoundManager.Instance == null || !playable)
                return;

            SoundManager.Instance.PlaySE(pattern, SePlayType.Once);
        }

        /// <summary>
        /// Casts the number straight to SePattern, so an animation event can pass the enum's
        /// numeric value.
        /// </summary>
        public void PlaySound(int ptnInt)
        {
            if (SoundManager.Instance == null || !playable)
                return;

            SoundManager.Instance.PlaySE((SePattern)ptnInt, SePlayType.Once);
        }
    }
}
