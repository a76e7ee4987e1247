/*
 * Drives the 3D battle animations: summon, destroy, ability, crumble and disappear effects, the
 * multi-step attack sequence, scripted VFX lists, and statue wobbles. Most one-shot effects rent a
 * pooled object, wrap it in a DirectionFrame through CreateDirectionFrame, play it, and start
 * CoWaitCompleteEffect, which waits the effect's duration, runs any callback and then returns the
 * object to its pool. The attack chains PlayAttack and OnCompleteAttackMove1 through 4 with
 * LeanTween delayed calls, passing one DirectionFrame along the chain as shared state. Awake must
 * run before any effect because every effect reads the stage through stage3D; methods that ease
 * with tm3D also need Start to have run. PlayDirect returns the total time of its VFX list so the
 * caller can wait on it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// Must sit on the same GameObject as a StageController3D, because Awake and
	/// OnOpponentCardMoveFinish both fetch it with GetComponent.
	/// </summary>
	public class DirectionController3D : MonoBehaviourExtends
	{
		/// <summary>
		/// Counter behind DirectionFrame ids; CreateDirectionFrame increments it before each use,
		/// so the first frame gets id 1.
		/// </summary>
		private int idIndex;
		/// <summary>
		/// Set in Awake. It is the route to the scene, the battle data, the widgets and the camera
		/// for every effect here.
		/// </summary>
		private StageController3D stage3D;
		/// <summary>
		/// Passed to CreatePhantom when PlayAttack builds one phantom attacker per extra blocker.
		/// </summary>
		public Material phantomMat;

		/// <summary>
		/// ShakePermanent uses the _L set only for ShakeType.Large. Small and None both fall back
		/// to this _S set.
		/// </summary>
		public StatueShakeParams stShakeParam_S;
		public StatueShakeParams stShakeParam_L;

		/// <summary>
		/// PlayMagicBallEffect uses the _Start shakes when the ball launches, and PlaySummonEffect
		/// uses the _End shakes when the statue lands. Each is chosen by rarity 2 or 3; other
		/// rarities get no shake.
		/// </summary>
		public SummonCamShakeParams rareSummonShakeParam_Start;
		public SummonCamShakeParams rareSummonShakeParam_End;
		public SummonCamShakeParams legendSummonShakeParam_Start;
		public SummonCamShakeParams legendSummonShakeParam_End;

		/// <summary>
		/// PlayMagicBallEffect(Vector3) starts the ball from here. PlayDirect uses it as the actor
		/// position when the actor's target type is CurrentCard.
		/// </summary>
		[HideInInspector]
		public Vector3 currentCardPosition;

		[HideInInspector]
		public int currentCardDcid;

		/// <summary>
		/// Where OnOpponentCardMoveFinish plays the crumble effect for an opponent card.
		/// </summary>
		[HideInInspector]
		public Vector3 opponentCardDefaultPos = new Vector3(0f, 0.15f, 0.08f);

		/// <summary>
		/// Read through stage3D on each access, so it always reflects the scene's current battle
		/// data.
		/// </summary>
		private BattleStageData battleData
		{
			get { return stage3D.scene.battleData; }
		}

		private BattlePlaceHolder placeHolder
		{
			get { return stage3D.scene.widgets.placeHolder; }
		}

		private void Awake()
		{
			this.stage3D = base.gameObject.GetComponent<StageController3D>();
		}

		private TweenManager3D tm3D;

		void Start()
		{
			// Cached here rather than in Awake, so summon, magic ball and opponent-card moves that
			// ease with tm3D.InOut1 must not run before Start.
			this.tm3D = MonoBehaviourSingleton<TweenManager3D>.Instance;
 		}





		/// <summary>
		/// One pool per effect kind. Each effect rents from a pool and must return the object to
		/// that same pool, which CoWaitCompleteEffect does through the pool stored in the frame.
		/// </summary>
		public Pools pools = new Pools();

		[System.Serializable]
		public class Pools
		{
			public ObjectPool destroyPool;
			public ObjectPool summonPool;
			public ObjectPool cardCrumblePool;
			public ObjectPool summonBallPool;
			public ObjectPool vfx_gems;
			public ObjectPool vfx_statues;
			public ObjectPool statueDisappearPool;
                        public ObjectPool enchantSummonPool;
			public ObjectPool statueToGemPool;
			public ObjectPool destroyEnchantmentPool;
                        public ObjectPool damageHighPool;
                        public ObjectPool damageNormalPool;
		}

		public delegate void OnComplete();
		/// <summary>
		/// Bypasses DirectionFrame: it positions the statue VFX on the permanent and restarts it
		/// (Stop then Start so a reused pooled instance plays from the beginning). It returns the
		/// VFX and then calls the callback on a fixed 2 second timer, independent of any effect
		/// duration.
		/// </summary>
		public void PlayAbilityEffect(DrawnPermanent dp, OnComplete callback)
		{
			GameObject vfxStatue = pools.vfx_statues.RentObject();
			vfxStatue.SetActive(true);

			PKFxFX kfx = vfxStatue.GetComponent<PKFxFX>();

			Vector3 dpPos = dp.transform.position;
			kfx.transform.position = new Vector3(dpPos.x, dpPos.y, dpPos.z);
			kfx.StopEffect();
			kfx.StartEffect();
			LeanTween.delayedCall(sePlayWait.abilityActivateWait, () => 
		        {
				MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLD02_ACT_Statue, SePlayType.Once);
			});
			LeanTween.delayedCall(2f, () => 
		        { 
				pools.vfx_statues.ReturnObject(vfxStatue);
				if (callback != null)
				{
					callback();
 				}
			});
		}

		/// <summary>
		/// The callback-less frame returns the destroy object after its duration. Hiding the
		/// pedestal happens immediately, and the camera shake is a LeanTween easeShake on local Y
		/// (0.005 over 0.2s, repeated once).
		/// </summary>
		public void PlayDestroyEffect(DrawnPermanent dp)
		{
			GameObject gob = pools.destroyPool.RentObject();
			gob.SetActive(true);
			DirectionObject dir = gob.GetComponent<DirectionObject>();
			dir.Init(dp);
			DirectionFrame directionFrame = CreateDirectionFrame(dir, pools.destroyPool);

			dir.Play();
			dp.pedestal.SetActive(false);

			LeanTween.moveLocalY(stage3D.widgets.camera.gameObject, 0.005f, 0.2f).setEase(LeanTweenType.easeShake).setRepeat(1);

			StartCoroutine(CoWaitCompleteEffect(directionFrame));
		}
 
		public void PlayEnchantDestroy(DrawnPermanent dp)
		{
		        GameObject gob = pools.destroyEnchantmentPool.RentObject();
		        gob.SetActive(true);
		        DirectionObject dir = gob.GetComponent<DirectionObject>();
		        dir.Init(dp);
		        DirectionFrame directionFrame = CreateDirectionFrame(dir, pools.destroyEnchantmentPool);
                      // The sound is scheduled relative to the call, so enchantWait is measured
                      // from the moment the effect starts.
                      LeanTween.delayedCall(sePlayWait.enchantWait, () => 
		        { MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLD03_ACT_Enchant, SePlayType.Once);
			});

		        dir.Play();

		        StartCoroutine(CoWaitCompleteEffect(directionFrame));
		}

		/// <summary>
		/// Shakes the camera for rarity 2 or 3 only when the camera has a VFXCamera. It then aims
		/// the ball at the permanent's local x and z with y flattened to 0.
		/// </summary>
		public void PlayMagicBallEffect(DrawnPermanent dp)
		{
			VFXCamera cam = stage3D.widgets.camera.gameObject.GetComponent<VFXCamera>();
			if (cam != null)
			{
 				if (dp.rarity == 2)
				{
 					cam.Shake(this.rareSummonShakeParam_Start.duration, this.rareSummonShakeParam_Start.shakeRange, this.rareSummonShakeParam_Start.shakeCameraCurve);
				}
 				else if (dp.rarity == 3)
				{
 					cam.Shake(this.legendSummonShakeParam_Start.duration, this.legendSummonShakeParam_Start.shakeRange, this.legendSummonShakeParam_Start.shakeCameraCurve);
 				}
			}
                        // For example, a permanent at local (0.2, 0.05, -0.1) gives the target
                        // (0.2, 0, -0.1).
                        Vector3 targetPos = new Vector3(dp.transform.localPosition.x, 0f, dp.transform.localPosition.z);
                        this.PlayMagicBallEffect(targetPos);
		}

		public void PlayMagicBallEffect(Vector3 target)
		{
			GameObject gob = pools.summonBallPool.RentObject();
			// Positioned before SetActive so the ball does not appear for a frame at its previous
			// pooled location.
			gob.transform.position = currentCardPosition;
			gob.SetActive(true);
			DirectionObject dir = gob.GetComponent<DirectionObject>();
                        DirectionFrame directionFrame = CreateDirectionFrame(dir, pools.summonBallPool);
                        LeanTween.delayedCall(sePlayWait.summonBallWait,() => 
		        {MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB07_Statue_Summon, SePlayType.Once);
			});

			dir.Play();



			// Travel time equals the effect's own duration, so the ball arrives just as
			// CoWaitCompleteEffect returns it to the pool.
			LeanTween.move(gob, target, dir.duration).setEase(this.tm3D.InOut1);
			StartCoroutine(CoWaitCompleteEffect(directionFrame));
		}

		public void PlayEnchantSetEffect(Vector3 target)
		{
			GameObject gob = pools.enchantSummonPool.RentObject();
			gob.transform.position = target;
			gob.SetActive(true);
			DirectionObject dir = gob.GetComponent<DirectionObject>();
			DirectionFrame directionFrame = CreateDirectionFrame(dir, pools.enchantSummonPool);
                        LeanTween.delayedCall(sePlayWait.enchantSetWait, () => { });

			dir.Play();
			
                        StartCoroutine(CoWaitCompleteEffect(directionFrame));
			} 

		/// <summary>
		/// Drops the statue from 0.98 above its resting spot onto it over 0.5s while the summon VFX
		/// plays at the landing point. For example, a local position of (0.1, 0, 0.2) starts at
		/// (0.1, 0.98, 0.2) and ends at (0.1, 0, 0.2). The statue is activated first so the tween
		/// moves a visible object.
		/// </summary>
		public void PlaySummonEffect(DrawnPermanent dp, OnComplete callback)
		{
			dp.gameObject.SetActive(true);
			
			var startPos = dp.transform.localPosition + Vector3.up * 0.98f;
			var endPos = new Vector3(startPos.x, 0f, startPos.z);
			dp.gameObject.transform.localPosition = startPos;
			


			GameObject gob = pools.summonPool.RentObject();
			gob.SetActive(true);
			DirectionObject dir = gob.GetComponent<DirectionObject>();
			dir.Init(dp);
			gob.transform.position = endPos;
			DirectionFrame directionFrame = CreateDirectionFrame(dir, pools.summonPool);

			dir.Play();

                        LeanTween.moveLocal(dp.gameObject, endPos, 0.5f).setEase(this.tm3D.InOut1);

			// Here the callback rides on the frame, so it fires after the summon VFX duration and
			// before the object is returned to summonPool.
			directionFrame.duration = dir.duration;
			directionFrame.callback = callback;

			VFXCamera cam = stage3D.widgets.camera.gameObject.GetComponent<VFXCamera>();
			if (cam != null)
			{
 				// Landing shake uses the _End parameters, matching the _Start shake given at ball
 				// launch in PlayMagicBallEffect.
 				if (dp.rarity == 2)
				{
 					cam.Shake(this.rareSummonShakeParam_End.duration, this.rareSummonShakeParam_End.shakeRange, this.rareSummonShakeParam_End.shakeCameraCurve);
				}
 				else if (dp.rarity == 3)
				{
 					cam.Shake(this.legendSummonShakeParam_End.duration, this.legendSummonShakeParam_End.shakeRange, this.legendSummonShakeParam_End.shakeCameraCurve);
 				}
			}


			StartCoroutine(CoWaitCompleteEffect(directionFrame));
		}

		/// <summary>
		/// Returns a direction object to its pool after a plain delay, 1 second by default, with no
		/// callback.
		/// </summary>
		IEnumerator ReturnDirectionObject(ObjectPool pool, DirectionObject dir, float waittime = 1)
		{
			yield return new WaitForSeconds(waittime);
			pool.ReturnObject(dir.gameObject);
		}

		[System.Serializable]
		public class SePlayWaitTime
		{
			public float abilityActivateWait;
			public float destroyWait;
			public float isGuardedWait;
			public float guardWait;
			public float enchantWait;
			public float summonBallWait;
                        public float moveWait;
                        public float attackWait;
                        public float enchantSetWait;
		}
		public SePlayWaitTime sePlayWait = new SePlayWaitTime();

		[System.Serializable]
		public class AttakParams
		{
			[Header("対象前までの移動")][SerializeField]public AnimationCurve atk1_curve;
			public float atk1_duration;
			public float atk2_delay;

			[Header("対象への攻撃(押)")][SerializeField]public AnimationCurve atk2_curve;
			public float atk2_duration;
			public float atk3_delay;

			[Header("対象への攻撃(引)")][SerializeField]public AnimationCurve atk3_curve;
			public float atk3_duration;
			public float atk4_delay;

			[Header("元の位置までの移動")][SerializeField]public AnimationCurve atk4_curve;
			public float atk4_duration;
			public float atk5_delay;

			[Header("衝突半径(クリーチャー)")][SerializeField]public float atk_rangeToCreature;
			[Header("衝突半径(アスピロイ)")][SerializeField]public float atk_rangeToAspiroi;

			[Header("カメラ揺れ(大)")][SerializeField]public float atk_LargeShakeCameraTime;
			public float atk_LargeShakeCameraRange;
			public AnimationCurve atk_LargeShakeCameraCurve;

			[Header("カメラ揺れ(小)")][SerializeField]public float atk_SmallShakeCameraTime;
			public float atk_SmallShakeCameraRange;
			public AnimationCurve atk_SmallShakeCameraCurve;

			/// <summary>
			/// Attackers with power at or above this value get the high damage VFX, large camera
			/// shake and large statue shake. For example, with 5 here, power 5 is large and power 4
			/// is small.
			/// </summary>
			[Header("カメラ揺れ判定(攻撃値)")][SerializeField]public int atk_IfPower;
		}
		public AttakParams atkParam = new AttakParams();
                /// <summary>
                /// Entry point of the attack chain. attackerList and blockerList are kept
                /// index-paired: the main attacker with the main blocker, then one phantom copy of
                /// the attacker for each extra blocker. Every later step walks attackerList and
                /// reads blockerList at the same index. The callback runs only at the end, in
                /// OnCompleteAttackMove4.
                /// </summary>
                public void PlayAttack(DrawnPermanent mainAttacker, DrawnPermanent mainBlocker, List<DrawnPermanent> blockerList, OnComplete callback,bool doubleAttack = false)
		{
			if(blockerList.Count > 0)
			{
				Debug.Log("mirrage");
			}

			// 攻撃動作用フレーム
			var dirFrame = new DirectionFrame();
			// とりあえず攻撃するオブジェクトと攻撃対象オブジェクトを指定
			dirFrame.attackerList.Add(mainAttacker);
			// Callback travels in the frame and is invoked after the phantoms are destroyed at the
			// end of the chain.
			dirFrame.blockerList.Add(mainBlocker);
			dirFrame.callback = callback;

                        // When true, OnCompleteAttackMove2 runs the push and pull once more before
                        // the return.
                        dirFrame.doubleAttack = doubleAttack;

			// 分身オブジェの作成
			foreach(DrawnPermanent dp in blockerList)
			{
				// Each extra blocker and its phantom are added together, so both lists keep equal
				// length and pairing.
				dirFrame.blockerList.Add(dp);
				DrawnPermanent dpPhantom = mainAttacker.CreatePhantom(phantomMat);
                        	dirFrame.attackerList.Add(dpPhantom);
			}
			// 攻撃側の基準位置
			dirFrame.basePos = PermanentPositionDefs.GetPos(mainAttacker.position, mainAttacker.side == this.battleData.you.side);


			// 本格的に動作 -------
			// 攻撃目標位置へ移動
			int cnt = 0;
			// Step 1 moves each attacker to the placeholder's attack transform for its paired
			// target, with one move sound per attacker.
			foreach(DrawnPermanent dp in dirFrame.attackerList)
			{
				DrawnPermanent dpTarget = dirFrame.blockerList[cnt];
				var endTrans = this.placeHolder.GetAttackTransform(dp.position, dpTarget.position, dpTarget.side);
				var pos = endTrans.position;
                
				LeanTween.delayedCall(sePlayWait.moveWait, () => 
		                { MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB08_Statue_Move, SePlayType.Once);});
				LeanTween.move(dp.gameObject, pos, atkParam.atk1_duration).setEase(atkParam.atk1_curve);

				cnt++;
			}


			// 対象へ攻撃 (押)
			LeanTween.delayedCall(atkParam.atk2_delay, () => { OnCompleteAttackMove1(dirFrame); });
		}


		/// <summary>
		/// Step 2 pushes each attacker toward its target, stopping a collision radius short: target
		/// minus the unit direction from attacker to target, times the radius. For example, an
		/// attacker at (0,0,0), a target at (1,0,0) and a radius of 0.2 give (0.8,0,0). Permanent
		/// type 5 uses atk_rangeToAspiroi; all others use atk_rangeToCreature.
		/// </summary>
		void OnCompleteAttackMove1(object frame)
		{
			DirectionFrame dirFrame = frame as DirectionFrame;

			// 対象へ攻撃
 			int cnt = 0;
 			foreach(DrawnPermanent dp in dirFrame.attackerList)
 			{
 				DrawnPermanent dpTarget = dirFrame.blockerList[cnt];
 
                                Vector3 pushTarget = dpTarget.gameObject.transform.position;

			        if(dpTarget.permanentType == 5)
 			        	pushTarget = pushTarget - (dpTarget.gameObject.transform.position - dp.gameObject.transform.position).normalized * atkParam.atk_rangeToAspiroi;
			        else
 			        	pushTarget = pushTarget - (dpTarget.gameObject.transform.position - dp.gameObject.transform.position).normalized * atkParam.atk_rangeToCreature;

		                LeanTween.move(dp.gameObject, pushTarget, atkParam.atk2_duration).setEase(atkParam.atk2_curve);

 
 				cnt++;
 			}


			// 対象へ攻撃 (引き)
			LeanTween.delayedCall(atkParam.atk3_delay, () => {
                        // Runs once atk3_delay has passed since the push began. The hit sound lags
                        // that moment by attackWait, and the pull starts right away.
                        LeanTween.delayedCall(sePlayWait.attackWait, () => { MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB09_Statue_Attack, SePlayType.Once); });

                        OnCompleteAttackMove2(dirFrame); });
		}

		/// <summary>
		/// Step 3 pulls each attacker back to its attack transform while spawning the hit VFX on
		/// the target, shaking the camera if one exists, and wobbling the target statue. It then
		/// schedules either a repeat of the push or the return.
		/// </summary>
		void OnCompleteAttackMove2(object frame)
		{
			DirectionFrame dirFrame = frame as DirectionFrame;

			// 対象へ攻撃
			int cnt = 0;
			var cam = stage3D.widgets.camera.gameObject.GetComponent<VFXCamera>();
			foreach(DrawnPermanent dpAttacker in dirFrame.attackerList)
			{
				DrawnPermanent dpTarget = dirFrame.blockerList[cnt];

                                // Recomputed from the placeholder rather than stored, so the pull
                                // returns to the same spot step 1 moved to.
                                var endTrans = this.placeHolder.GetAttackTransform(dpAttacker.position, dpTarget.position, dpTarget.side);
				Vector3 pullTarget = endTrans.position; 


                                float dir = this.stage3D.scene.opponent.side == dpTarget.side ? 0.002f : -0.002f;

				LeanTween.move(dpAttacker.gameObject, pullTarget, atkParam.atk3_duration).setEase(atkParam.atk3_curve);

			
				// 当たり判定
 				float rangeHalf = dpTarget.permanentType == 5 ? (atkParam.atk_rangeToAspiroi / 2) : (atkParam.atk_rangeToCreature / 2);
 
				// The hit effect is offset from the target along x by half the collision radius
				// plus 0.01. For example, a creature radius of 0.06 puts it 0.04 away, on the +x
				// side for your permanents and the −x side for the opponent's.
				GameObject vfxDamage;
				DirectionObject dirVfxAttack;
				ShakeType shakeType;
				// 攻撃エフェクト
 				if(dpAttacker.power >= atkParam.atk_IfPower)
 				{
					// The rented object is handed to CoWaitCompleteEffect straight away, so it
					// returns to its pool after its duration whichever branch plays it.
					vfxDamage = this.pools.damageHighPool.RentObject();
					dirVfxAttack = vfxDamage.GetComponent<DirectionObject>();
					StartCoroutine(CoWaitCompleteEffect(CreateDirectionFrame(dirVfxAttack, this.pools.damageHighPool)));
 					shakeType = ShakeType.Large;
 				}
 				else
 				{
					vfxDamage = this.pools.damageNormalPool.RentObject();
					dirVfxAttack = vfxDamage.GetComponent<DirectionObject>();
					StartCoroutine(CoWaitCompleteEffect(CreateDirectionFrame(dirVfxAttack, this.pools.damageNormalPool)));
 					shakeType = ShakeType.Small;
 				}

 				if(dpTarget.side == battleData.you.side)
 				{
 					vfxDamage.transform.position = new Vector3(dpTarget.transform.position.x + rangeHalf + 0.01f, dpTarget.transform.position.y, dpTarget.transform.position.z);
 				}
 				else
 				{
 					vfxDamage.transform.position = new Vector3(dpTarget.transform.position.x - rangeHalf - 0.01f, dpTarget.transform.position.y, dpTarget.transform.position.z);
 				}
 
 				// いったんリセット
 				vfxDamage.transform.LookAt(dpAttacker.transform);
 				// LookAt makes the effect face the attacker; subtracting 180 on local y then turns
 				// it to face away, along the direction of the blow.
 				var ang = vfxDamage.transform.localEulerAngles;

                                 ang.y = ang.y - 180;

 				vfxDamage.transform.localEulerAngles = ang;
 
 				vfxDamage.SetActive(true);


 				// High-power hits play each part in partList individually, while normal hits use
 				// the DirectionObject's own Play.
 				if(dpAttacker.power >= atkParam.atk_IfPower)
 				{
 					foreach(var part in dirVfxAttack.partList)
 					{
 						part.Play();
 					}
 
 					// カメラ揺れ
 					if(cam != null) cam.Shake(this.atkParam.atk_LargeShakeCameraTime, this.atkParam.atk_LargeShakeCameraRange, atkParam.atk_LargeShakeCameraCurve);
 
 					StartCoroutine(ShakePermanent(dpTarget, 0,  ShakeType.Large));
 				}
 				else
 				{
 					dirVfxAttack.Play();
 
 					// カメラ揺れ
 					if(cam != null) cam.Shake(this.atkParam.atk_SmallShakeCameraTime, this.atkParam.atk_SmallShakeCameraRange, atkParam.atk_SmallShakeCameraCurve);
 
 					// オブジェクトの揺れ
 					StartCoroutine(ShakePermanent(dpTarget, 0,  ShakeType.Small)); 
 				}

 				cnt++;
 			}


			// 攻撃オブジェ移動
                        LeanTween.delayedCall(atkParam.atk4_delay, () => {
				// The flag is cleared before re-entering step 2, so a double attack repeats the
				// push and pull exactly once.
				if(dirFrame.doubleAttack)
				{
					dirFrame.doubleAttack = false;
					OnCompleteAttackMove1(dirFrame);
				}
				else OnCompleteAttackMove3(dirFrame);
			});

		}
		/// <summary>
		/// Step 4 sends every attacker, phantoms included, back to the main attacker's base
		/// position captured in PlayAttack.
		/// </summary>
		void OnCompleteAttackMove3(object frame)
		{
			DirectionFrame dirFrame = frame as DirectionFrame;
			var orgPos = dirFrame.basePos;

			foreach(DrawnPermanent dp in dirFrame.attackerList)
			{
		                LeanTween.move(dp.gameObject, orgPos, atkParam.atk4_duration).setEase(atkParam.atk4_curve);
			}

			LeanTween.delayedCall(atkParam.atk5_delay, () => { OnCompleteAttackMove4(dirFrame); });

		}
		/// <summary>
		/// Step 5 destroys the phantoms outright instead of pooling them, then hands control back
		/// through the frame callback.
		/// </summary>
		void OnCompleteAttackMove4(object frame)
		{
			DirectionFrame dirFrame = frame as DirectionFrame;

			// 分身は破棄
			foreach(DrawnPermanent dp in dirFrame.attackerList)
			{
				if(dp.isPhantom)
				{
					Destroy(dp.gameObject);
				}
			}


			dirFrame.callback();
		}

		/// <summary>
		/// Plays the crumble effect and the shattered-gem effect at the same point. The crumble
		/// returns to its pool after its own duration, while the gem VFX is played with the card's
		/// rarity and returned on a fixed 2 seconds. Any looping sound effect is stopped as part of
		/// the crumble.
		/// </summary>
		public void PlayCardCrumbleEffect(Vector3 pos, int rarity)
		{
			GameObject vfxCrumble = pools.cardCrumblePool.RentObject();
			DirectionObject dir = vfxCrumble.GetComponent<DirectionObject>();
			vfxCrumble.transform.position = new Vector3(pos.x, pos.y, pos.z);
			vfxCrumble.SetActive(true);
			var directionFrame = CreateDirectionFrame(dir, pools.cardCrumblePool);
			dir.Play();

			// 効果音を止める
			MonoBehaviourSingleton<SoundManager>.Instance.SeLoopStop();



			// 粉々宝石エフェクト
			GameObject vfxGem = pools.vfx_gems.RentObject();
			vfxGem.SetActive(true);
			vfxGem.transform.position = new Vector3(pos.x, pos.y, pos.z);
			PlayCardVFX vfx = vfxGem.GetComponent<PlayCardVFX>();
			vfx.Play(rarity);

			LeanTween.delayedCall(2f, () => { pools.vfx_gems.ReturnObject(vfxGem); });
			
			StartCoroutine(CoWaitCompleteEffect(directionFrame));

		}

		/// <summary>
		/// Slides the opponent's card to its local origin over 0.5s. After 1.5s from the call, it
		/// passes the card as the parameter to OnOpponentCardMoveFinish.
		/// </summary>
		public void PlayCardOppenentCrumbEffect(DrawnCard dc)
		{
			LeanTween.moveLocal(dc.gameObject, new Vector3(0f, 0f, 0f), 0.5f).setEase(this.tm3D.InOut1);
			LeanTween.delayedCall(1.5f, new System.Action<object>(OnOpponentCardMoveFinish)).setOnCompleteParam(dc);


		}
		/// <summary>
		/// Clears the scene's waiting flag before crumbling, plays the crumble through the
		/// StageController3D at opponentCardDefaultPos with the card's rarity, and then destroys
		/// the card object.
		/// </summary>
		public void OnOpponentCardMoveFinish(object dc)
		{ 
			stage3D.scene.isWaiting = false;
			var card = dc as DrawnCard;
			GetComponent<StageController3D>().PlayCardCrumbleEffect(opponentCardDefaultPos, card.rarity);
			Destroy(card.gameObject);
		}
	
		/// <summary>
		/// Plays a disappear effect at each permanent from the battle data and hides that permanent
		/// immediately. Each effect object returns to the pool on its own timer.
		/// </summary>
		public void PlayAllStatueDisappear()
		{
			foreach(var dp in stage3D.scene.battleData.GetAllPermanents())
			{
				GameObject gob = pools.statueDisappearPool.RentObject();
				gob.SetActive(true);
				DirectionObject dir = gob.GetComponent<DirectionObject>();
				gob.transform.position = dp.transform.position;
				DirectionFrame directionFrame = CreateDirectionFrame(dir, pools.statueDisappearPool);
				dir.Play();
				dp.gameObject.SetActive(false);

				StartCoroutine(CoWaitCompleteEffect(directionFrame));
			}
		}

		/// <summary>
		/// Same disappear effect for each given enchant, placed at its position. Unlike
		/// PlayAllStatueDisappear, it leaves the objects active.
		/// </summary>
		public void PlayAllPermanentDisappear(List<DrawnEnchant3D> dpList)
		{
		        DrawnPermanent dp;
		        foreach(var dpEnchant in dpList)
			{
                              dp = dpEnchant;
		                GameObject gob = pools.statueDisappearPool.RentObject();
		                gob.SetActive(true);
		                DirectionObject dir = gob.GetComponent<DirectionObject>();
		                gob.transform.position = dpEnchant.transform.position;
		                DirectionFrame directionFrame = CreateDirectionFrame(dir, pools.statueDisappearPool);
		                dir.Play();

		                StartCoroutine(CoWaitCompleteEffect(directionFrame));
			} 
		}

		/// <summary>
		/// The statue is hidden as soon as the gem effect starts, so the effect alone covers the
		/// transition.
		/// </summary>
		public void PlayStatueToGem(DrawnPermanent dp)
		{
			GameObject gob = pools.statueToGemPool.RentObject();
			gob.SetActive(true);
			DirectionObject dir = gob.GetComponent<DirectionObject>();
			gob.transform.position = dp.transform.position;
			DirectionFrame directionFrame = CreateDirectionFrame(dir, pools.statueToGemPool);
			dir.Play();
			dp.gameObject.SetActive(false);

			StartCoroutine(CoWaitCompleteEffect(directionFrame));
		}

		/// <summary>
		/// Plays a scripted list of VFX from an actor to a set of cards and returns the total time
		/// the list takes. Entries in directInfo.vfxList play one after another, and within an
		/// entry every target plays at once.
		/// </summary>
		public float PlayDirect(DirectInfo directInfo, int actorDcid, List<DrawCardInfo> cardList)
		{
			VFXCamera vfxCamera = stage3D.widgets.camera.gameObject.GetComponent<VFXCamera>();

			
			// Actor position is resolved from its dcid. The card being played has its position
			// stored in currentCardPosition instead.
			VFXTargetInfo actorTarget = new VFXTargetInfo();
			actorTarget.InitObjectInfoByDcid(stage3D.scene, actorDcid);
			if (actorTarget.targetType == TargetAreaType.CurrentCard)
			{
				actorTarget.position = this.currentCardPosition;
			}

			List<VFXTargetInfo> targetList = new List<VFXTargetInfo>();

			// Running per-side counters give each enchant target its slot index. For example, the
			// first of your enchants gets 0, the second 1, and the opponent's count separately
			// from 0.
			int yourEnchantCount = 0;
			int opponentEnchantCount = 0;
			PermanentInfo pInfo = null;
			foreach(var cardInfo in cardList)
			{
				VFXTargetInfo targetInfo = new VFXTargetInfo();
				targetInfo.InitObjectInfoByDcid(stage3D.scene, cardInfo.dcid);
				// A non-null result marks the card as an enchant, which overrides the object info
				// set just above with enchant-specific placement for its side.
				pInfo = battleData.GetEnchantByDcid(cardInfo.dcid);
				if (pInfo != null)
				{
					if (this.battleData.you.side == pInfo.side)
					{
						targetInfo.InitEnchantInfoByDcid(
							battleData.you, 
							cardInfo.dcid, 
							this.stage3D.scene.widgets.enchantController.yourEnchantList, 
							yourEnchantCount);
						yourEnchantCount++;
					}
					else
					{
						targetInfo.InitEnchantInfoByDcid(
							battleData.opponent, 
							cardInfo.dcid, 
							this.stage3D.scene.widgets.enchantController.opponentEnchantList, 
							opponentEnchantCount);
						opponentEnchantCount++;
					}
				}
				targetList.Add(targetInfo);
				pInfo = null;
			}

			float time = 0f;
			float shakeDelay = 0f;
			ShakeType shakeType = ShakeType.None;
			// time is the start delay for the current entry. Each loaded entry advances it by the
			// duration of the last controller it played. For example, entries lasting 1.2 and 0.8
			// start at 0 and 1.2, and the method returns 2.0.
			foreach(var vfx in directInfo.vfxList)
			{
				// ** 再生中に新規で追加される場合には非対応
				string dir = vfx.vfxType == 2 ? 
					"appearance" : "trail";
				// vfxType 2 loads from the appearance folder and any other type from the trail
				// folder. An entry whose prefab fails to load plays nothing and adds no time.
				GameObject vfxGob = Resources.Load(string.Format("VFXs/{0}/{1}", dir, vfx.fileName)) as GameObject;
				if (vfxGob != null)
				{
					var deltaTime = 0f;
					foreach(var target in targetList)
					{
						GameObject gob = Instantiate(vfxGob) as GameObject;
						VFXController vfxController = gob.GetComponent<VFXController>();
						if (vfxController == null)
						{
						}
						else
						{
							// Hand, library and current-card targets are lowered by 0.04 on y;
							// battlefield targets are not.
							var optionPos = this.GetOptionPos(target.targetType);


							// Parameter
							if (target.targetTrans != null)
							{
								// With a transform the controller follows it and toPos becomes
								// only the offset. Otherwise toPos is an absolute position.
								vfxController.toTrans = target.targetTrans;
								vfxController.toPos = optionPos;
							}
							else
							{
								vfxController.toPos = target.position + optionPos;
							}
							vfxController.fromPos = target.position + optionPos;

							// Type 1 travels from the actor to each target. A target that is the
							// actor itself is destroyed without playing, and deltaTime keeps its
							// previous value.
							if (vfx.vfxType == 1)
							{
								if (actorDcid == target.dcid)
								{
									// 射出元と同じ対象であれば、MissEffect無しでEffect削除
									Destroy(gob);
									continue;
								}
								vfxController.fromPos = actorTarget.position;
								vfxController.fromPos += this.GetOptionPos(actorTarget.targetType);
							}

							// Play
							vfxController.Play(time + shakeDelay, vfxCamera);

							deltaTime = vfxController.duration;

							// 演出影響対応
							if (vfxController.stShake.shakeType != ShakeType.None)
							{
								// Only permanents of type 5 or 1 are wobbled, starting at the
								// entry's start time plus the shake's own delay.
								var dp = battleData.GetPermanentByDcid(target.dcid);
								if (dp != null)
								{
									if (dp.permanentType == 5
										|| dp.permanentType == 1)
									{
										StartCoroutine(ShakePermanent(dp, time + vfxController.stShake.delay,  vfxController.stShake.shakeType));
									}
								}
							}
						}
					}
					time += deltaTime;
				}
			}

			return time;
		}

		/// <summary>
		/// Vertical offset for a target area, so effects on cards in hand, library or play sit
		/// slightly below their anchor.
		/// </summary>
		private Vector3 GetOptionPos(TargetAreaType type)
		{
			Vector3 pos = new Vector3(0, 0, 0);
			switch (type)
			{
				case TargetAreaType.BattleField:
					pos = new Vector3(0, 0f, 0f); 
					break;
				case TargetAreaType.Hands:
				case TargetAreaType.Library:
				case TargetAreaType.CurrentCard:
					pos = new Vector3(0f, -0.04f, 0f); 
					break;

				default:
					pos = new Vector3(0, 0, 0);
					break;
			}
				
			return pos;
		}

		/// <summary>
		/// Shared tail of every pooled effect: waits the frame's duration, runs the callback if
		/// set, and only then returns the object. The callback therefore still sees the effect
		/// object active.
		/// </summary>
		private IEnumerator CoWaitCompleteEffect(DirectionFrame dirFrame)
		{
			yield return new WaitForSeconds(dirFrame.duration);
			if (dirFrame.callback != null)
			{
				dirFrame.callback();
			}

			if (dirFrame.pool != null && dirFrame.dirObj != null)
			{
				dirFrame.pool.ReturnObject(dirFrame.dirObj);
			}
		}

		/// <summary>
		/// Copies the effect's duration into the frame. Callers that need a different wait or
		/// callback overwrite the fields afterwards, as PlaySummonEffect does.
		/// </summary>
		private DirectionFrame CreateDirectionFrame(DirectionObject dir, ObjectPool pool, OnComplete callback = null)
		{
			idIndex ++;

			return new DirectionFrame(dir, pool)
			{
				id = idIndex,
				callback = callback,
				duration = dir.duration
			};
		}

		/// <summary>
		/// Carries everything one effect or attack needs between delayed steps. pool and dirObj
		/// drive the return to the pool; the two lists, basePos and doubleAttack serve only the
		/// attack chain.
		/// </summary>
		private class DirectionFrame
		{
			public int id;
			public float duration;
			public GameObject dirObj;
			public ObjectPool pool;
			public OnComplete callback;
			public List<DrawnPermanent> attackerList;
			public List<DrawnPermanent> blockerList;
			public Vector3 basePos;

			public bool doubleAttack;
		
			/// <summary>
			/// Both lists are always created, so attack steps can add to them without a null check.
			/// </summary>
			public DirectionFrame(DirectionObject dir = null, ObjectPool pool = null)
			{
				if (dir != null)
				{
					dirObj = dir.gameObject;
				}
				this.pool = pool;
				attackerList = new List<DrawnPermanent>();
				blockerList = new List<DrawnPermanent>();
			}
		}

		/// <summary>
		/// Large selects stShakeParam_L in ShakePermanent. PlayDirect treats None as no shake.
		/// </summary>
		public enum ShakeType
		{
			None,
			Small,
			Large
		}

		/// <summary>
		/// Wobbles a statue's model container after a delay. Permanents without a container are
		/// skipped before the delay starts.
		/// </summary>
		public IEnumerator ShakePermanent(DrawnPermanent dp, float delay, ShakeType shakeType = ShakeType.None)
		{
			if (dp.modelsContainer == null)
			{
				yield break;
			}

			yield return new WaitForSeconds(delay);

			var prm = shakeType == ShakeType.Large ? this.stShakeParam_L : this.stShakeParam_S;

			float sAngle = 0f;
			float rAngle = 0f;
			float startRAngle = UnityEngine.Random.Range(0f, 360f);
			// Tweens a value from 0 to 1 over shakeDuration. The rotateCurve ease shapes how
			// quickly the wobble progresses.
			LeanTween.value(dp.modelsContainer, 0f, 
					1f, prm.shakeDuration).setOnUpdate((float val) =>

			{
				// The tilt direction sweeps rotateNum full turns from a random start angle, so
				// repeated hits do not look identical.
				rAngle = 360.0f * prm.rotateNum * val + startRAngle;
				// Tilt amplitude decays linearly to zero. For example, with shakeAngleMax 10 at
				// val 0.5 it is 5 degrees, and at the end the container is upright.
				sAngle = (1f - val) * prm.shakeAngleMax;
				// Sine and cosine of the sweep angle, converted from degrees to radians, split the
				// tilt between the x and z axes, so the model rocks around in a circle.
				dp.modelsContainer.transform.localEulerAngles 
					= new Vector3(sAngle * Mathf.Sin(rAngle * 0.017453292f), 0f, sAngle * Mathf.Cos(rAngle * 0.017453292f));

				dp.modelsContainer.transform.localPosition = CalcShakePos(val, prm);

			}).setEase(prm.rotateCurve);
		}

		/// <summary>
		/// Height is a small bob that fades with the tilt, plus a jump shaped by jumpCurve. For
		/// example, shakeAngleMax 10 at val 0 gives sin(10°) × 0.03 ≈ 0.0052 before the jump term.
		/// At val 1 only jumpCurve(1) × jumpPower remains.
		/// </summary>
		private Vector3 CalcShakePos(float val, StatueShakeParams prm)
		{
			var v1 = new Vector3(0f, Mathf.Sin((1f - val) * prm.shakeAngleMax  * 0.017453292f) * 0.03f, 0f);

			v1 += new Vector3(0f, prm.jumpCurve.Evaluate(val) * prm.jumpPower, 0f);

			return v1;
		}

		[System.Serializable]
		public class StatueShakeParams
		{
			public AnimationCurve rotateCurve;
			public int rotateNum;
			public int shakeAngleMax;
			public float shakeDuration;
			public AnimationCurve jumpCurve;
			public float jumpPower;
		}

		[System.Serializable]
		public class SummonCamShakeParams	
		{
			public float duration;
			public float shakeRange;
			public AnimationCurve shakeCameraCurve;
		}
	}
}
