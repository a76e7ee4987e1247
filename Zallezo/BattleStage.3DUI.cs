/*
 * Adds and removes rim-outline materials on the renderers of board permanents, and animates their
 * shader values. SetMaterial and SetMaterialEnchant append a shared material from the
 * BattleMaterialPack made in Awake, and record the permanent in permanentList. The Remove methods
 * strip those materials again, either from that list or from a list passed in. The materials are
 * shared, so the FixedUpdate pulse and the LeanTween fades change every outlined permanent at
 * once. Awake must run before any other call, since each method reads preMats.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
namespace Zallezo{
	/*
		盤面上のパーマネントにレイヤーの淵どりをするクラス
		実行時は必ずRemoveMaterialsExcludeSelected()を使用してRemoeveMatにいらないものをいれないようにすること
	*/
	public class RimMaterialController : MonoBehaviourExtends{
		#region 宣言
		/// <summary>
		/// Settings for the pulsing selectable outline (powerMin to powerMax over cycleTime) and
		/// for fading _RimStrength between 0 and rimStrengthDefault over duration along curve.
		/// </summary>
		[Serializable]
		public class Values{
			public float powerMax;
			public float powerMin;
			public float cycleTime; 
			public float rimStrengthDefault;
			public float duration;
			public AnimationCurve curve;
		}
		[Serializable]
		public class ValuesTween{
			public float powerMax;
			public float powerMin;
			public float duration;
			public AnimationCurve curve;
		}
		//変数群
		public Values valuesSelected;
		public ValuesTween valuesRemoving;
		
		//アニメーションの内部変数
		private float time_selectable;
		private float time_selected;
		
		//保存先
		public GameObject preMatsPref;
		/// <summary>
		/// Created in Awake from preMatsPref and parented under this object. It is the source of
		/// every rim material handed out here.
		/// </summary>
		private BattleMaterialPack preMats;
		#endregion
		
		/// <summary>
		/// Permanents that currently hold a material from this class. The Remove methods that take
		/// no list walk this list.
		/// </summary>
		private List<DrawnPermanent> permanentList = new List<DrawnPermanent>();
		
		//盤面上のパーマネントの淵を処理
		public void RemoveNullPermanents(){
			// Pruned before each operation so that the loops below skip entries whose object, mc
			// or model is gone.
			permanentList.RemoveAll(a=>a == null);
			permanentList.RemoveAll(a=>a.gameObject == null);
			permanentList.RemoveAll(a=>a.mc == null);
			permanentList.RemoveAll(a=>a.model == null);
		}
		
		public override void Awake(){
			preMats = (Instantiate(preMatsPref) as GameObject).GetComponent<BattleMaterialPack>();
			GameUtil.PutInto(preMats.gameObject,gameObject);
		}
		//パーマネントの淵取り操作
		//材質をセット
		public void SetMaterial(List<DrawnPermanent> dpList,RimMatType type,bool withPedestal = false){
			foreach(DrawnPermanent dp in dpList){
				SetMaterial(dp,type,withPedestal);
			}
		}
		public void SetMaterial(DrawnPermanent dp,RimMatType type,bool withPedestal = false){
			RemoveNullPermanents();
			Material mat = GetMaterialByType(type);
			Renderer rend = dp.renderer;
			if(rend == null){ return;}
			rend.AddMaterial(mat);
			
			if(withPedestal){
				foreach(Renderer r in dp.pedestal.GetComponentsInChildren<Renderer>()){
					r.AddMaterial(mat);
				}
			}
			// The Contains check keeps permanentList free of duplicates when the same permanent
			// gets another outline type.
			if(!permanentList.Contains(dp)){
				permanentList.Add(dp);	
			}
			
		}
		//エンチャントの専用のセット
		public void SetMaterialEnchant(DrawnEnchant3D dp,RimMatType type,bool withPedestal = false){
			RemoveNullPermanents();
			Material mat = GetMaterialByType(type);
			Renderer rend = dp.rendEnchant;
			if(rend == null){ return;}
			rend.AddMaterial(mat);
			// DrawnEnchant3D goes into the same list, so it is a DrawnPermanent. The list-based
			// removals later go through dp.mc.renderer, not rendEnchant.
			if(!permanentList.Contains(dp)){
				permanentList.Add(dp);	
			}
		}
		
		
		//選択対象になっているものに選択されている材質を除外して、材質の削除
		public void RemoveMaterial(List<DrawnPermanent> dpList){
			RemoveNullPermanents();
			foreach(DrawnPermanent dp in dpList){
				Renderer rend = dp.renderer;
				if(rend == null){continue;}
				// Keeps only the first two materials, which drops every appended rim material
				// whatever its type. The renderer needs at least two materials at this point.
				rend.materials = new Material[]{rend.materials[0],rend.materials[1]};
				foreach(Renderer r in dp.pedestal.GetComponentsInChildren<Renderer>()){
					// Pedestal renderers keep only their first material.
					r.materials = new Material[]{r.materials[0]};
				}
				if(permanentList.Contains(dp)){
					permanentList.Remove(dp);	
				}
			}
		}
		//selected以外の材質の削除
		public void RemoveMaterialsExcludeSelected(){
			RemoveNullPermanents();
			foreach(DrawnPermanent dp in permanentList){
				Renderer rend = dp.mc.renderer;
				if(rend == null){continue;}
				// mat_selected and mat_actor are left in place, so a chosen target keeps its
				// outline.
				rend.RemoveMaterial(preMats.mat_selectable);
				rend.RemoveMaterial(preMats.mat_guardSelectable);
				rend.RemoveMaterial(preMats.mat_bleach);
			}
		}
		//全ての材質の削除
		public void RemoveAllMaterials(){
			RemoveNullPermanents();
			foreach(DrawnPermanent dp in permanentList){
				Renderer rend = dp.mc.renderer;
				if(rend == null){continue;}
				rend.RemoveMaterial(preMats.mat_selectable);
				rend.RemoveMaterial(preMats.mat_selected);
				rend.RemoveMaterial(preMats.mat_guardSelectable);
				rend.RemoveMaterial(preMats.mat_bleach);
			}
			permanentList.Clear();
		}
		
		public void RemoveSelectedMaterials(){
			RemoveNullPermanents();
			foreach(DrawnPermanent dp in permanentList){
				Renderer rend = dp.mc.renderer;
				if(rend == null){continue;}
				rend.RemoveMaterial(preMats.mat_selected);
			}
		}
		
		public void RemoveRemovingEnchant(List<DrawnEnchant3D> de3dList){
			RemoveNullPermanents();
			// RimMatType.Removing resolves to mat_bleach.
			Material mat = GetMaterialByType(RimMatType.Removing);
			foreach(DrawnEnchant3D de3d in de3dList){
				de3d.rendEnchant.RemoveMaterial(mat);
				de3d.RemoveEnchant();
			}
		}
		
		//type引数からマテリアルを取得
		private Material GetMaterialByType(RimMatType type){
			// Any type not listed below falls back to mat_selectable.
			Material mat = preMats.mat_selectable;
			if(type == RimMatType.Selectable){ 
				mat = preMats.mat_selectable;
			}else if(type == RimMatType.Selected){
				mat = preMats.mat_selected;
			}else if(type == RimMatType.Actor){
				mat = preMats.mat_actor;
			}else if(type == RimMatType.GuardSelectable){
				mat = preMats.mat_guardSelectable;
			}else if(type == RimMatType.Removing){
				mat = preMats.mat_bleach;
			}
			return mat;
		}
		
		
		public void FixedUpdate(){
			//盤面上のパーマネントの淵のアニメーションを更新
			UpdateMaterialAnimation();
		}
		
		//アニメーションの処理を記述
		public void UpdateMaterialAnimation(){
			// Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
			time_selectable += Time.deltaTime;
			
			// Wraps the phase into roughly -cycleTime/2 to cycleTime/2, so the parabola below is
			// symmetric around zero.
			if(time_selectable > valuesSelected.cycleTime/2){
				time_selectable  = -valuesSelected.cycleTime + time_selectable;
			}
			// Power is powerMin at phase 0 and powerMax at ±cycleTime/2. For example, min 1, max
			// 3, cycle 2 and phase 0.5 give 2*4*0.25/4+1 = 1.5.
			float powerNow = (((valuesSelected.powerMax - valuesSelected.powerMin) *4 * time_selectable * time_selectable / (valuesSelected.cycleTime * valuesSelected.cycleTime)) + valuesSelected.powerMin);
			preMats.mat_selectable.SetFloat("_RimPower",powerNow);
			preMats.mat_guardSelectable.SetFloat("_RimPower",powerNow);
		}
		//消滅時のアニメーション
		public void TweenRemovingMaterialPower(){
			// Set to powerMax first so the tween always starts from a known value.
			preMats.mat_bleach.SetFloat("_RimPower",valuesRemoving.powerMax);
			LeanTween.value(gameObject,valuesRemoving.powerMax,valuesRemoving.powerMin,valuesRemoving.duration)
				.setEase(valuesRemoving.curve)
				.setOnUpdate((float val)=>{
					preMats.mat_bleach.SetFloat("_RimPower",val);
			});
		}
		
		
		//フェードインアウトするときのアニメーション
		public void FadeInMaterial(List<DrawnPermanent> dpList,RimMatType type){
			// Cancels every tween tied to this object, including a running fade-out, its delayed
			// removal and the removal tween.
			LeanTween.cancel(gameObject);
			SetMaterial(dpList,type);
			LeanTween.value(gameObject,0,valuesSelected.rimStrengthDefault,valuesSelected.duration)
				.setEase(valuesSelected.curve)
				.setOnUpdate((float val)=>{
					preMats.mat_selectable.SetFloat("_RimStrength",val);
					preMats.mat_guardSelectable.SetFloat("_RimStrength",val);
			});
		}
		public void FadeOutMaterial(){
			LeanTween.cancel(gameObject);
			// Starts from the current strength, so a fade-out that interrupts a fade-in carries on
			// without a jump.
			LeanTween.value(gameObject,preMats.mat_selectable.GetFloat("_RimStrength"),0,valuesSelected.duration)
				.setEase(valuesSelected.curve)
				.setOnUpdate((float val)=>{
					preMats.mat_selectable.SetFloat("_RimStrength",val);
					preMats.mat_guardSelectable.SetFloat("_RimStrength",val);
			});
			// Once the fade ends, the selectable, guard and bleach materials are stripped. A later
			// FadeInMaterial cancels this call.
			LeanTween.delayedCall(gameObject,valuesSelected.duration,()=>{
				RemoveMaterialsExcludeSelected();
			});
		}
	}
	
}
