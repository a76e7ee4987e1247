using UnityEngine;

namespace Zallezo
{   
	/// <summary>
	/// Drawn champion.
	/// DrawChampionはPermanent(盤上に出現)の概念を含むものです.
	/// </summary>
	public class DrawnChampion : DrawnPermanent
	{
		/// <summary>
		/// The creature info.
		/// </summary>
		public ChampionInfo championInfo;

		/// <summary>
		/// Masters the mid.
		/// Permanentクラスを継承したもの全てに存在するプロパティ.
		/// </summary>
		/// <value>The master mid.</value>
		public override int masterMid
		{
			// Returns 0 when no champion info is set.
			get { return championInfo != null ? championInfo.championMid : 0; }
		}

		/// <summary>
		/// Name of the creature.
		/// </summary>
		public string name
		{
			// This declaration hides the name property inherited from UnityEngine.Object; it
			// returns an empty string until champion info is set.
			get {return championInfo != null ? championInfo.name : string.Empty; }
		}

		public DrawnChampion()
		{}

		/// <summary>
		/// Sets the Creature info.
		/// </summary>
		/// <param name="info"></param>
		public virtual void SetChampionInfo(ChampionInfo info)
        {
        }

        /// <summary>
        /// Does nothing in this base class; DrawnChampion3D loads the champion from the master and
        /// applies its stats.
        /// </summary>
        public virtual void InitByChamionMid(int championMid)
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
	}
}
