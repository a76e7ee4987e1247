/*
 * Starts the particle systems that match the rarity of the permanent being summoned.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Zallezo
{
    public class SummonDirectionObject : DirectionObject
    {
        [Serializable]
        public class RarityParts
        {
            public List<ParticleSystem> commonList;
            public List<ParticleSystem> rareList;
            public List<ParticleSystem> legendList;
        }

        public RarityParts rarityParts;

        /// <summary>
        /// Returns at once when no base permanent is set. Rarity 1 picks commonList, 2 picks
        /// rareList, 3 picks legendList, and any other value falls back to commonList. Every
        /// particle system in the chosen list is then started.
        /// </summary>
        public override void Play()
        {
            if(_basePermanent == null)
                return;

            List<ParticleSystem> tmp;
            switch (_basePermanent.rarity)
            {
                case 1:
                    tmp = rarityParts.commonList;
                    break;
                case 2:
                    tmp = rarityParts.rareList;
                    break;
                case 3:
                    tmp = rarityParts.legendList;
                    break;
                default:
                    tmp = rarityParts.commonList;
                    break;
            }

            foreach(var obj in tmp)
            {
                obj.Play();
            }
        }
    }
}
