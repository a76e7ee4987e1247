/*
 * Resolves a card id into the place a visual effect should aim at, storing the area type, the
 * world position and the transform.
 */
using System.Collections.Generic;

namespace Zallezo
{
	public class VFXTargetInfo
	{
		public TargetAreaType targetType;
		public int	dcid;

		//ターゲットの座標
		public UnityEngine.Vector3 position;
		public UnityEngine.Transform targetTrans;

		/// <summary>
		/// Inits the object info by dcid.
		/// </summary>
		/// <param name="stage">Stage.</param>
		/// <param name="dcid">Dcid.</param>
		public void InitObjectInfoByDcid(BattleStage stage, int dcid)
		{
			this.dcid = dcid;

			//ライブラリ
			if (dcid == 0)
			{
				targetType = TargetAreaType.Library;
				this.position = stage.widgets.consoleMirror.transform.position;
				targetTrans = stage.widgets.consoleMirror.transform;
				return;
			}

			//盤面
			var permanent = stage.battleData.GetPermanentByDcid(dcid);
			if (permanent != null)
			{
				targetType = TargetAreaType.BattleField;
				this.position = permanent.gameObject.transform.position;
				targetTrans = permanent.gameObject.transform;
				return;
			}

			//手札
			var card = stage.battleData.GetHandsCard(dcid);
			if (card != null)
			{
				targetType = TargetAreaType.Hands;
				this.position = card.gameObject.transform.position;
				targetTrans = card.gameObject.transform;
				return;
			}

			// When nothing matches, only the type changes; position and targetTrans keep their
			// earlier values, or zero and null on a new object.
			targetType = TargetAreaType.CurrentCard;
		}


		/// <summary>
		/// Inits the enchant info by dcid.
		/// </summary>
		/// <param name="playerData">Player data.</param>
		/// <param name="dcid">Dcid.</param>
		public void InitEnchantInfoByDcid(BattleStagePlayer playerData, int dcid, List<DrawnEnchant> drawnEnchant, int _index){
			this.dcid = dcid;
			targetType = TargetAreaType.BattleField;
			// Indexes from the end by enchantParamList's count: with 5 params, _index 0 picks
			// element 4 and _index 1 picks element 3, so drawnEnchant must hold at least that many
			// entries in the same order.
			this.position = drawnEnchant[playerData.enchantParamList.Count - (1 + _index)].gameObject.transform.position;
			targetTrans = drawnEnchant[playerData.enchantParamList.Count - (1 + _index)].gameObject.transform;
		}
	}
}
