/*
 * Drives the stat display on a pedestal under a card or champion: attack and defence digits drawn
 * as two textures, their colours, a status ring, ability icons, status effect prefabs and a
 * crumble countdown. SetParam is the entry point and runs each step in turn. It saves the
 * PermanentInfo last, in preParam, so the next call can compare against it. Because of that, the
 * first call plays no buff particles and always recolours the ability icons. Serialized groups
 * hold the renderers, colours, curves and durations set in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Zallezo
{
	public class PedestalSet : MonoBehaviour {
		
		public Widgets wgt;
		[Serializable] public class Widgets
		{
			public Renderer rendAtk;
			public Renderer rendDef;
			public Renderer rendActAbi;
			public Renderer rendSttAbi;
			public Renderer rendEffRing;
			public Renderer pedestalObject;
			
			public AutographPlate autograph;

			public GameObject statusEffectParent;

			public ParticleSystem buffAtkPart;
			public ParticleSystem buffDefPart;

			public CrumbleCountdown crumbleCountdown;
		}

		public ColorSet colorSet;
		[Serializable] public class ColorSet {
			public Color NumNormal;
			public Color NumBad;
			public Color NumGood;
			public Color RingEnabled;
			public Color RingLimited;
			public Color RingDisabled;
			public Color ActAbiEnabled;
			public Color SttAbiEnabled;
			public Color AbiDisabled;
		}

		public Curves curves;
		[Serializable] public class Curves {

			public AnimationCurve RingColorCurve;
			public AnimationCurve AbiColorCurve;
		}

		public Durations durations;
		[Serializable] public class Durations {

			public float RingColorDuration = 1.5f;
			public float AbiColorDuration = 1.5f;
		}

		//前回のパラメータを比較するための独自型
		PermanentInfo preParam;

		/// <summary>
		/// Effect instances spawned under statusEffectParent, looked up by statusType; a type is
		/// only added when none is already listed.
		/// </summary>
		List<StatusEffect> possessionEffectList = new List<StatusEffect>();

		//オーサリングプラグインにより、見ての通りマテリアルがロードされていないオブジェクトが生成される
		//そのため、生成直後にマテリアルをロードしています
		void Awake()
		{
			// Reading Renderer.materials gives the renderer its own copies of its materials, and
			// assigning them back keeps those copies. Later texture and colour edits therefore
			// touch only this pedestal.
			if (wgt.rendAtk != null)
			{
				wgt.rendAtk.materials = wgt.rendAtk.materials;
			}
			if (wgt.rendDef != null)
			{
				wgt.rendDef.materials = wgt.rendDef.materials;
			}
			if (wgt.rendActAbi != null)
			{
				wgt.rendActAbi.materials = wgt.rendActAbi.materials;
			}
			if (wgt.rendSttAbi != null)
			{
				wgt.rendSttAbi.materials = wgt.rendSttAbi.materials;
			}
			if (wgt.rendEffRing != null)
			{
				wgt.rendEffRing.materials = wgt.rendEffRing.materials;
			}
		}

		public void SetParam(PermanentInfo pinfo, CardInfo card)
		{
			// Attack is judged against the master card's power, and defence against the
			// permanent's own maximum health.
			CardInfo baseCard = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard(pinfo.mid);
			SetAtk(
				pinfo.power, baseCard.power, pinfo.tempPower	
			);
			SetDef(
				pinfo.health, pinfo.healthMax, pinfo.tempHealth	
			);
			ChangeRingColor(pinfo, card);
			if(CheckAbilityChanged(pinfo))
			{
				ChangeAbilityColor(pinfo, card);
			}
			ChangeStaticEffect(pinfo);
			ChangeCollapse(pinfo);
			// Saved last, so SetAtk, SetDef and CheckAbilityChanged above still compare against
			// the previous call.
			preParam = pinfo;
		}

		/// <summary>
		/// Champions get only defence, ring and status effects: no attack digits, ability icons or
		/// countdown.
		/// </summary>
		public void SetParam(PermanentInfo pinfo, ChampionInfo champ)
		{
			SetChampDef(
				pinfo.health, pinfo.healthMax
			);
			ChangeRingColor(pinfo, champ);
			ChangeStaticEffect(pinfo);
			preParam = pinfo;
		}

		protected void SetAtk(int num, int baseNum, int tmp = 0)
		{
			if (wgt.rendAtk == null)
			{
				return;
			}
			SetParamNum(num, wgt.rendAtk);
			ChangeParamColor(wgt.rendAtk, baseNum, num, tmp);

			//前回のステータス情報があり、数値の変化があれば
			if (wgt.buffAtkPart != null && preParam != null && preParam.power != num) {
				wgt.buffAtkPart.Play ();
			}
		}

		protected void SetDef(int num, int baseNum, int tmp = 0)
		{
			if (wgt.rendDef == null)
			{
				return;
			}
			// The defence renderer takes the digits in swapped material slots, unlike the champion
			// defence in SetChampDef.
			SetParamNum(num, wgt.rendDef, true);
			ChangeParamColor(wgt.rendDef, baseNum, num, tmp);

			//前回のステータス情報があり、数値の変化があれば
			if (wgt.buffDefPart != null && preParam != null && preParam.health != num) {
				wgt.buffDefPart.Play ();
			}
		}

		protected void SetChampDef(int num, int baseNum)
		{
			if (wgt.rendDef == null)
			{
				return;
			}
			SetParamNum(num, wgt.rendDef, false);
			ChangeParamColor(wgt.rendDef, baseNum, num, 0, false);

			//前回のステータス情報があり、数値の変化があれば
			if (wgt.buffDefPart != null && preParam != null && preParam.health != num) {
				wgt.buffDefPart.Play ();
			}
		}

		/// <summary>
		/// Splits num into two digits: 27 gives tens 2 and ones 7, while 127 gives a tens index of
		/// 12, so two slots cover 0 to 99.
		/// </summary>
		private void SetParamNum( int num, Renderer rend, bool reverse1_10 = false )
		{
			//十の位
			var tensTexture = CommonAssets.PedestalNum( num / 10 );
			//一の位
			var onesTexture = CommonAssets.PedestalNum( num % 10 );

			//行端のテクスチャは十の位と一の位がマテリアルで逆になるため、左端の面だけはこれしないといけない
			if( reverse1_10 ) {
				rend.materials[1].mainTexture = tensTexture;
				rend.materials[0].mainTexture = onesTexture;
			} else {
				rend.materials[0].mainTexture = tensTexture;
				rend.materials[1].mainTexture = onesTexture;
			}
		}

		private void ChangeParamColor(Renderer rend, int baseNum, int num, int tmp = 0, bool isReverse = false)
		{
			var bad = isReverse ? colorSet.NumGood : colorSet.NumBad;
			var good   = isReverse ? colorSet.NumBad  : colorSet.NumGood;

			// A nonzero temporary value always shows good; otherwise a value below base shows bad.
			// Example: health 3 of 5 is bad with tmp 0 and good with tmp 2, while 5 of 5 is
			// normal. isReverse swaps good and bad.
			var toColor = (
				tmp == 0 ?
					num < baseNum ?
						bad :
						colorSet.NumNormal
					:
					good
			);

			if( rend != null )
			{
				// Every material on the renderer gets the colour, so both digits change together.
				foreach( var mat in rend.sharedMaterials ) {
					mat.SetColor( "_Color", toColor );
				}
			}

		}

		private void ChangeRingColor(PermanentInfo pinfo, CardInfo card)
		{
			Color toColor = colorSet.RingDisabled;
			// Active permanents show the enabled ring unless HasStatus reports 1002, 1006, 1003 or
			// 1004, which switch it to the limited colour. Inactive ones show disabled.
			if( pinfo.active == 1 ) {
				toColor = colorSet.RingEnabled;
				if (
					pinfo.HasStatus(1002, 0)
					|| pinfo.HasStatus(1006, 0)
					|| pinfo.HasStatus(1003, 0)
					|| pinfo.HasStatus(1004, 0)
				)
				{
					toColor = colorSet.RingLimited; 
				}
			} else {
				toColor = colorSet.RingDisabled;
			}
			// Any running ring tween is cancelled first, and the new one starts from the current
			// material colour, so repeated calls blend on from wherever the colour is.
			LeanTween.cancel(wgt.rendEffRing.gameObject);
			LeanTween.value(
				wgt.rendEffRing.gameObject,
				new Action<Color>(ChangeRingMaterialColor),
				wgt.rendEffRing.renderer.sharedMaterials[ 0 ].color, toColor, durations.RingColorDuration
			).setEase(curves.RingColorCurve);
		}
		void ChangeRingMaterialColor(Color c)
		{
			wgt.rendEffRing.renderer.sharedMaterials[ 0 ].color = c;
		}

		/// <summary>
		/// Same rule and tween as the card overload.
		/// </summary>
		private void ChangeRingColor(PermanentInfo pinfo, ChampionInfo champ)
		{
			Color toColor = colorSet.RingDisabled;
			if( pinfo.active == 1 ) {
				toColor = colorSet.RingEnabled;
				if (
					pinfo.HasStatus(1002, 0)
					|| pinfo.HasStatus(1006, 0)
					|| pinfo.HasStatus(1003, 0)
					|| pinfo.HasStatus(1004, 0)
					)
				{
					toColor = colorSet.RingLimited; 
				}
			} else {
				toColor = colorSet.RingDisabled;
			}
			LeanTween.cancel(wgt.rendEffRing.gameObject);
			LeanTween.value(
				wgt.rendEffRing.gameObject,
				new Action<Color>(ChangeRingMaterialColor),
				wgt.rendEffRing.renderer.sharedMaterials[ 0 ].color, toColor, durations.RingColorDuration
			).setEase(curves.RingColorCurve);
		}

		private void ChangeAbilityColor(PermanentInfo pinfo, CardInfo card)
		{
			Color actToColor = pinfo.hasActivatedIcon ? colorSet.ActAbiEnabled : colorSet.AbiDisabled;
			Color sttToColor = pinfo.hasStaticIcon   ? colorSet.SttAbiEnabled : colorSet.AbiDisabled;

			if( pinfo.hasActivatedIcon )
			{
				// An activated icon on an inactive permanent, or on one with status 1002 or 1005,
				// gets the midpoint of the enabled and disabled colours. Example: (1, 0.5, 0, 1)
				// and (0.2, 0.2, 0.2, 1) average to (0.6, 0.35, 0.1, 1), and alpha is then forced
				// to 1.
				if( ! pinfo.IsActive || pinfo.HasStatus( 1002, 0 ) || pinfo.HasStatus( 1005, 0 ) )
				{
					actToColor = ( colorSet.ActAbiEnabled + colorSet.AbiDisabled ) / 2.0f;
					actToColor.a = 1.0f;
				}
			}
			// Each icon's tween is cancelled before a new one starts from its current colour, as
			// for the ring.
			LeanTween.cancel(wgt.rendActAbi.gameObject);
			LeanTween.value(
				wgt.rendActAbi.gameObject,
				wgt.rendActAbi.renderer.sharedMaterials[ 0 ].color,
				actToColor, 
				durations.AbiColorDuration
			).setEase(curves.AbiColorCurve).setOnUpdate((Color col) =>
			{
				wgt.rendActAbi.renderer.sharedMaterials[0].color = col;
			});
			LeanTween.cancel(wgt.rendSttAbi.gameObject);
			LeanTween.value(
				wgt.rendSttAbi.gameObject,
				wgt.rendSttAbi.renderer.sharedMaterials[ 0 ].color,
				sttToColor, 
				durations.AbiColorDuration
			).setEase(curves.AbiColorCurve).setOnUpdate((Color col) =>
			{
				wgt.rendSttAbi.renderer.sharedMaterials[0].color = col;
			});
		}

		bool CheckAbilityChanged(PermanentInfo pinfo)
		{
			if (preParam == null)
			{
				return true;
			}
			if (preParam.IsActive != pinfo.IsActive)
			{
				return true;
			}
			// statusList is compared by reference: a new list object counts as a change even with
			// the same entries, while a list edited in place does not.
			if (preParam.statusList != pinfo.statusList)
			{
				return true;
			}
			if (preParam.iconType != pinfo.iconType)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Runs on every card or champion SetParam. Status 10 keeps one divineShield effect spawned
		/// and status 8 one spellImmune effect, each loaded from Resources once and destroyed when
		/// its status goes away. The shield is handled first, so it is already listed when the
		/// spell-immune branch looks for it.
		/// </summary>
		private void ChangeStaticEffect(PermanentInfo pinfo)
		{
			//無敵の表示
			if (pinfo.HasStatus(10, 0))
			{
				if (
					possessionEffectList.Find(a => a.statusType == StatusEffect.statusEffectType.divineShield) == null
				)
				{
					GameObject effobj = Resources.Load("Prefab/BattleStatusEffect/21_APR_guard") as GameObject;
					GameObject target = NGUITools.AddChild(wgt.statusEffectParent, effobj);
					StatusEffect se = target.GetComponent<StatusEffect>();
					if (se != null)
					{
						possessionEffectList.Add(se);
					}
				}
			}
			else
			{
				StatusEffect eff = possessionEffectList.Find(a => a.statusType == StatusEffect.statusEffectType.divineShield);
				if (eff != null)
				{
					possessionEffectList.Remove(eff);
					Destroy(eff.gameObject);
				}
			}

			//スペルイミュンの表示
			if (pinfo.HasStatus(8, 0))
			{
				if (
					possessionEffectList.Find(a => a.statusType == StatusEffect.statusEffectType.spellImmune) == null
					)
				{
					GameObject effobj = Resources.Load("Prefab/BattleStatusEffect/20_APR_deSpell_t3") as GameObject;

					//無敵を持たないときの特殊処理
					if (pinfo.HasStatus(10, 0) == false)
					{
						var gil = possessionEffectList.Find(a => a.statusType == StatusEffect.statusEffectType.divineShield);
						if (gil != null)
						{
							gil.gameObject.SetActive(false);
							gil.animatorObject.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
							gil.gameObject.SetActive(true);
						}
					}

					GameObject target = NGUITools.AddChild(wgt.statusEffectParent, effobj);
					StatusEffect se = target.GetComponent<StatusEffect>();
					target.gameObject.transform.Rotate(0, 45.0f, 0);
					if (se != null)
					{
						possessionEffectList.Add(se);
					}
				}
				else
				{
					//ガードとスペルイミュンを同時に持ってるときの特殊処理
					var eff = possessionEffectList.Find(a => a.statusType == StatusEffect.statusEffectType.divineShield);
					if (eff != null)
					{
						// Each effect object is switched off and on again with its animator
						// object's scale reset to 1, so both are shown from the same starting
						// scale.
						eff.gameObject.SetActive(false);
						eff.animatorObject.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
						eff.gameObject.SetActive(true);

						var effect = possessionEffectList.Find(a => a.statusType == StatusEffect.statusEffectType.spellImmune);
						effect.gameObject.SetActive(false);
						effect.animatorObject.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
						effect.gameObject.SetActive(true);
					}
				}
			}
			else
			{
				StatusEffect eff = possessionEffectList.Find(a => a.statusType == StatusEffect.statusEffectType.spellImmune);
				if (eff != null)
				{
					possessionEffectList.Remove(eff);
					Destroy(eff.gameObject);
				}
			}
		}

		//マーカー表示
		private void ChangeCollapse(PermanentInfo pinfo)
		{
			if (wgt.crumbleCountdown == null)
			{
				return;
			}

			if (pinfo.HasStatus(11, 0))
			{
				// The countdown shows the value of status 11; without that status, 0 is passed.
				wgt.crumbleCountdown.SetNum(pinfo.statusList.Find(a => a.statusKey == 11).statusValue);
			}
			else
			{
				wgt.crumbleCountdown.SetNum(0);
			}
		}

		/// <summary>
		/// Previews a card with no live state: its own power and health serve as both value and
		/// base, so the digits take the normal colour. Buff particles can still play if an earlier
		/// SetParam left a different value in preParam.
		/// </summary>
		public void SetParamOnlyByCardInfo(CardInfo card, bool isChamp = false)
		{
			SetAtk(
				card.power, card.power	
			);
			SetDef(
				card.health, card.health	
			);
			ChangeAbilityColorOnlyByCardInfo(card, isChamp);
		}

		private void ChangeAbilityColorOnlyByCardInfo(CardInfo card, bool isChamp = false)
		{
			bool isMA = false;
			bool isMP = false;
			
			// A champion always shows the activated icon lit and the static icon dark.
			if( isChamp ) {
				isMA = true;
			}
			else {
				isMA = card.hasActivatedIcon;
				isMP = card.hasStaticIcon;
			}
			
			Color actToColor = isMA ? colorSet.ActAbiEnabled : colorSet.AbiDisabled;
			Color sttToColor = isMP   ? colorSet.SttAbiEnabled : colorSet.AbiDisabled;
			
			// These write through Renderer.material and set the colour at once, without the tweens
			// SetParam uses.
			wgt.rendActAbi.material.SetColor( "_Color", actToColor );
			wgt.rendSttAbi.material.SetColor( "_Color", sttToColor );
		}

		public void LoadAutographMaterial(int creatorId)
		{
			if (wgt.autograph == null)
			{
				return;
			}
			wgt.autograph.LoadMaterial(creatorId);
		}

		//指定した画像で台座を書き換えるメソッド
		public void SetStoneMaterials(Material m)
		{
			try
			{
				if(this.wgt.pedestalObject != null){
					AddPedestalMaterial (this.wgt.pedestalObject, m);
				}
			}
			catch (System.Exception)
			{
				//エラーが起きるときにはスルー
			}
		}

		public void AddPedestalMaterial(Renderer rendererObj, Material m)
		{
			rendererObj.AddMaterial(m);
		}
		public void PedestalMaterialRemove(Renderer rendererObj, Material m)
		{
			rendererObj.RemoveMaterial(m);
		}

		bool _paramVisible;
		public bool paramVisible {
			get{ return _paramVisible; }
			// Shows or hides every stat renderer and the countdown together; the pedestal and
			// autograph stay as they are.
			set{ 
				_paramVisible = value; 
				if (wgt.rendDef != null) { 
					wgt.rendDef.enabled = _paramVisible; 
				} 
				if (wgt.rendAtk != null) { 
					wgt.rendAtk.enabled = _paramVisible; 
				} 
				if (wgt.rendSttAbi != null) { 
					wgt.rendSttAbi.enabled = _paramVisible; 
				} 
				if (wgt.rendActAbi != null) { 
					wgt.rendActAbi.enabled = _paramVisible; 
				} 
				if (wgt.rendEffRing != null) { 
					wgt.rendEffRing.enabled = _paramVisible; 
				} 
				//クラッシュマーク
				if (wgt.crumbleCountdown != null) { 
					wgt.crumbleCountdown.SetVisible(_paramVisible);
				} 
			}
		}
	}
}
