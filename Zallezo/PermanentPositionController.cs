/*
 * Places the 3D objects of each side's champion, creatures and weapon under the character widget,
 * and later lays them out again with tweens. The Put methods set a fixed local position and a
 * facing: 90° for your side and -90° for the opponent. Reposition puts the champion first and the
 * creatures after it, and can renumber numberInBoard. DrawPostion then has RepositionByGuard swap
 * slot numbers so guards sit beside what they guard. After that it tweens each object to its
 * slot's position from PermanentPositionDefs.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zallezo{
	/*
		盤面上のカードの3次元空間における配置を管理するクラス
	*/
	public class PermanentPositionController {
		
		public BattleStage scene;
		public PermanentPositionController(BattleStage scene){
			this.scene = scene;
		}
		
		public StageController3D stage3D{
			get{
				return scene.stage3D;	
			}
		}
		
		public StageController3D.Widgets widgets{
			get{
				return scene.stage3D.widgets;	
			}
		}
		
		/// <summary>
		/// Creatures are permanents with permanentType 1 or 5. FindAll builds a new list on each
		/// get.
		/// </summary>
		public List<DrawnPermanent> yourCreatureList{
				get{
					return scene.you.permanents.FindAll(a=>a.permanentType == 1 || a.permanentType == 5);
				}
			}
		public List<DrawnPermanent> opponentCreatureList{
			get{ 
				return scene.opponent.permanents.FindAll(a=>a.permanentType == 1 || a.permanentType == 5);
			}
		}
		
		
		
		public void PutYourChampion(DrawnPermanent dp){
			Vector3 ps = PermanentPositionDefs.YourChampionPos;
			SetPosition(dp,ps);
			dp.gameObject.transform.localRotation = Quaternion.Euler(0,90,0);
			dp.pedestal.transform.localRotation = Quaternion.Euler(0,90,0);
		}
		public void PutOpponentChampion(DrawnPermanent dp){
			Vector3 ps = PermanentPositionDefs.OpponentChampionPos;
			SetPosition(dp,ps);
			dp.gameObject.transform.localRotation = Quaternion.Euler(0,-90,0);
			dp.pedestal.transform.localRotation = Quaternion.Euler(0,-90,0);
		}
		public void PutYourCreature(DrawnPermanent dp){
			// Board positions are numbered per side in blocks of six starting at 1. For example,
			// side 2 and position 9 give 9 - 6 - 1 = 2.
			int num = dp.currentParam.position - (scene.you.side-1)*6-1;
			if(num >= PermanentPositionDefs.YourPosDefs.Count || num < 0){
				Debug.LogError("position not found ");
				return;
			}
			// RandPos adds an offset, chosen by slot and side, on top of the slot's base position.
			Vector3 ps = PermanentPositionDefs.YourPosDefs[num] + PermanentPositionDefs.RandPos(num,true);
			SetPosition(dp,ps);
			
			dp.gameObject.transform.localRotation = Quaternion.Euler(0,90,0);
			dp.pedestal.transform.localRotation = Quaternion.Euler(0,90,0);
			
		}
		public void PutOpponentCreature(DrawnPermanent dp){
			
			int num = (dp.currentParam.position - (scene.opponent.side-1)*6) -1 ;
			
			
			if(num >= PermanentPositionDefs.OpponentPosDefs.Count || num < 0){
				Debug.Log("===================== position not found ================= ");
				return;
			}
			Vector3 ps = PermanentPositionDefs.OpponentPosDefs[num] + PermanentPositionDefs.RandPos(num,false);
			
			
			SetPosition(dp,ps);
			
			dp.gameObject.transform.localRotation = Quaternion.Euler(0,-90,0);
			dp.pedestal.transform.localRotation = Quaternion.Euler(0,-90,0);
			
		}
		public void PutYourWeapon(DrawnPermanent dp){
			
			Vector3 ps = PermanentPositionDefs.YourWeaponPos;
			
			
			SetPosition(dp,ps);
			dp.gameObject.transform.localRotation = Quaternion.Euler(0,90,0);
			
		}
		public void PutOpponentWeapon(DrawnPermanent dp){
			Vector3 ps = PermanentPositionDefs.OpponentWeaponPos;
			
			
			SetPosition(dp,ps);
			dp.gameObject.transform.localRotation = Quaternion.Euler(0,-90,0);
			
		}
		
		public void SetPosition(DrawnPermanent dp,Vector3 pos){
			GameObject go = dp.gameObject;
			// Reparenting comes before setting localPosition so that pos is taken relative to the
			// character widget.
			go.transform.parent = scene.widgets.character.transform;
			go.transform.localPosition = pos;
		}
		
		
		public void Reposition(bool isReset = true){
			int num = 0;
			// Copies are made so that inserting the champion at index 0 leaves the scene's own
			// lists alone.
			List<DrawnPermanent> yourList = new List<DrawnPermanent>(yourCreatureList);
			yourList.Insert(0,scene.you.champion);
			List<DrawnPermanent> opList = new List<DrawnPermanent>(opponentCreatureList);
			opList.Insert(0,scene.opponent.champion);
			
			// With isReset false the existing numberInBoard values are kept, and only the guard
			// swaps and tweens run.
			if(isReset == true){
				foreach(DrawnPermanent dp in yourList){
					dp.numberInBoard = num;
					num ++;
				}
				num  = 0;
				foreach(DrawnPermanent dp in opList){
					dp.numberInBoard = num;
					num ++;
				}
			}
			
			DrawPostion(yourList);
			DrawPostion(opList,false);
			
		}
		
		private void DrawPostion(List<DrawnPermanent> listPermanent,bool isYours=true){
			// The position table depends on how many permanents the side has.
			List<Vector3> listPos = PermanentPositionDefs.GetListPos(listPermanent.Count,isYours);
			
			// Must run before the loop, because it only swaps numberInBoard and the loop reads
			// those values.
			RepositionByGuard(listPermanent);
			
			foreach(DrawnPermanent dp in listPermanent){
				// A slot number beyond the table leaves the object where it is.
				Vector3 pos = dp.numberInBoard < listPos.Count ? listPos[dp.numberInBoard] : dp.transform.localPosition;
				
				if(dp.side == scene.battleData.you.side){
					LeanTween.rotateLocal(dp.gameObject,new Vector3(0,90,0),0.5f).setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);
				}else{
					LeanTween.rotateLocal(dp.gameObject,new Vector3(0,-90,0),0.5f).setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);
				}
				LeanTween.moveLocal(dp.gameObject,pos,0.5f).setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);
			}
		}
		
		
		private void RepositionByGuard(List<DrawnPermanent> listPermanent){
			
			// The key is the guarded permanent's pid (guardTarget > 0) and the value is the
			// permanents guarding it.
			Dictionary<int,List<DrawnPermanent>> guardDic = new Dictionary<int, List<DrawnPermanent>>();
			foreach(DrawnPermanent dp in listPermanent){
				if(dp.guardTarget > 0){
					//ガードしていれば
					if(guardDic.ContainsKey(dp.guardTarget)){
						guardDic[dp.guardTarget].Add(dp);
					}else{
						guardDic[dp.guardTarget] = new List<DrawnPermanent>();
						guardDic[dp.guardTarget].Add(dp);
					}
				}
			}
			
			bool mutipleGuard = false;
			foreach(KeyValuePair<int,List<DrawnPermanent>> pair in guardDic){
				List<DrawnPermanent> guards = pair.Value; //対象をガードしてるやつら
				int pidTarget       = pair.Key;    //ガードされてるやつ
				DrawnPermanent dpTarget = listPermanent.Find(x=>x.pid == pidTarget);
				
				//複数にガードされていれば一番左の位置のものと入れ替える
				if(guards.Count >= 2 && !mutipleGuard){
					DrawnPermanent dpLeft = listPermanent.Find(x=>x.numberInBoard == 0);
					ChangePosGard(dpTarget,dpLeft);
					mutipleGuard = true;
				}
				
				
				// Targets with three or more guards get no neighbour placement.
				if(guards.Count <= 2){
					
					//隣の位置にパーマネントを入れ替える
					List<DrawnPermanent> neibour = GetNeighbour(listPermanent,dpTarget.numberInBoard);
					
					
					// Iterates over a copy because guards shrinks inside the loop. Guards already
					// next to the target are dropped, along with their neighbour slot.
					List<DrawnPermanent> guards2 = new List<DrawnPermanent>(guards);
					foreach(DrawnPermanent dp in guards2){
						DrawnPermanent dp2 = neibour.Find(x=>x.pid == dp.pid);
						if(dp2 != null){
							DrawnPermanent dp3 = guards.Find(x=>x.pid == dp.pid);
							guards.Remove(dp3);
							neibour.Remove(dp2);
						}
					}
					
					
					
					
					
					foreach(DrawnPermanent dp in guards){
						// Prefers a neighbour that is neither guarded nor guarding, and otherwise
						// takes the first neighbour. neibour must still hold an entry at this
						// point.
						DrawnPermanent temp = neibour.Find(x=>(!guardDic.ContainsKey(x.pid) && x.guardTarget == 0));
						temp = temp == null ? neibour[0] : temp;
						ChangePosGard(dp,temp);
						neibour.Remove(temp);
					}
					
					//対象と隣の席に入った事による予期せぬちょパーマネントの移動
					//対象との連続性を寄せる
					
					foreach(DrawnPermanent dp in guards2){
						if(dp.numberInBoard < dpTarget.numberInBoard){
							ChangePosGard(dpTarget,dp);
						}
					}
				}
			}
			
		}
		
		
		
		/// <summary>
		/// A fixed table of adjacent slots whose layout depends on list length. For example, slot 2
		/// has neighbours 0 and 3 with 4 permanents, and 0 and 4 otherwise. Any other num leaves
		/// (0,0), which returns only slot 0.
		/// </summary>
		private List<DrawnPermanent> GetNeighbour(List<DrawnPermanent> listPermanent,int num){
			Vector2 neibour = new Vector2();
			int length = listPermanent.Count;
			switch(num){
			case 1:
				neibour = new Vector2(0,3);
				break;
			case 2:
				neibour = length == 4 ? new Vector2(0,3) : new Vector2(0,4);
				break;
			case 3:
				if(length == 4){
					neibour = new Vector2(1,2);;
				}else if(length == 5){
					neibour = new Vector2(1,4);;
				}else{
					neibour = new Vector2(1,5);;
				}
				break;
			case 4:
				neibour = length == 5 ? new Vector2(2,3) : new Vector2(2,5);
				break;
			case 5:
				neibour = new Vector2(3,4);
				break;
			case 0:
				neibour = new Vector2(1,2);
				break;
			}
			return listPermanent.FindAll(a=>a.numberInBoard == neibour.x || a.numberInBoard == neibour.y);	
		}
		/// <summary>
		/// Swaps only the slot numbers. The objects move later, when DrawPostion tweens them.
		/// </summary>
		private void ChangePosGard(DrawnPermanent dpSrc,DrawnPermanent dpDef){
			int num = dpSrc.numberInBoard;
			dpSrc.numberInBoard = dpDef.numberInBoard;
			dpDef.numberInBoard = num;
		}
		
	}
}
