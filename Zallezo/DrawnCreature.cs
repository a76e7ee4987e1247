using UnityEngine;

namespace Zallezo
{   
	/// <summary>
	/// Drawn creature.
	/// DrawCreatureはPermanent(盤上に出現)の概念を含むものです.
	/// </summary>
	public class DrawnCreature : DrawnPermanent
	{
		/// <summary>
		/// The creature info.
		/// </summary>
		public CardInfo cardInfo;

		/// <summary>
		/// Masters the mid.
		/// Permanentクラスを継承したもの全てに存在するプロパティ.
		/// </summary>
		/// <value>The master mid.</value>
		public override int masterMid
		{
			// Returns 0 when no card info is set.
			get { return cardInfo != null ? cardInfo.mid : 0; }
		}

		/// <summary>
		/// Rarity
		/// Permanentクラスを継承したもの全てに存在するプロパティ.
		/// </summary>
		/// <value>The rarity.</value>
		public override int rarity
		{
			// Falls back to 1 when no card info is set, the same default DrawnCard uses.
			get { return cardInfo != null ? cardInfo.rarity : 1; }
		}

        /// <summary>Sets the Creature info.</summary>
        /// <param name="info"></param>
        public virtual void SetCardInfo(CardInfo info)
        {
        }

        /// <summary>
        /// Does nothing in this base class; subclasses do the master lookup.
        /// </summary>
        public virtual void InitByMid(int mid)
        {
        }

		/// <summary>
		/// 光るオーラ
		/// </summary>
		/// <param name="b"></param>
		public virtual void SetGlowO(bool b)
		{
		}

		/// <summary>
		/// 召喚後に通知を受けるためのメソッド.
		/// </summary>
		public virtual void FinishAbilityEffect()
		{
		}

		#region PERMANENT
		/// <summary>
		/// 選択されるときに呼びだされるアニメーションのためのメソッド.
		/// DrawPermanentのオーバーライド.
		/// </summary>
		/// <param name="pref"></param>
		public override void SetModel(GameObject pref)
		{
		}

		/// <summary>
		/// タイプを引数にとってアニメーションする.
		/// DrawPermanentのオーバーライド.
		/// </summary>
		/// <param name="type"></param>
		public override void PlayAnimation(AnimationType type)
		{
		}
		#endregion

		/// <summary>
		/// Always returns 0 in this base class; subclasses that show attack override it.
		/// </summary>
		public virtual int getPower(){
			return 0;
		}
	}
}
