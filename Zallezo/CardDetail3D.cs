/*
 * Shows a card and its 3D creature model in a detail view and lets the user drag to rotate the
 * model while in focus mode. Init sets up the card face unless the caller is the deck card detail.
 * For UNIT and NET spells it loads the creature with LoadModel(false) and configures its pedestal;
 * for other spells it hides the creature. The first focus change after each Init reloads the
 * creature with LoadModel(true), then tweens positions and scales over 0.5 s, and leaving focus
 * also resets rotations, lights and bloom. Update rotates only while focused, and bgVisible fades
 * a background material's alpha.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zallezo
{
	public class CardDetail3D : MonoBehaviour
	{
		public CommonCard card;
		public DrawnCreature3D creature;
		
		private bool _focusMode;
		public List<GameObject> listModel = new List<GameObject>();
		/// <summary>
		/// currentQuaternion holds the creature's yaw and parentQuaternion its parent's pitch; both
		/// go back to identity when focus is left.
		/// </summary>
		private Quaternion currentQuaternion = Quaternion.Euler(0, 0, 0);
		private Quaternion parentQuaternion = Quaternion.Euler(0, 0, 0);
		/// <summary>
		/// Degrees of rotation per pixel of drag: at 0.5, a 100-pixel horizontal drag turns the
		/// creature 50 degrees.
		/// </summary>
		public float rate = 0.5f;
		private Vector2 startPoint;
		private bool touchDown;
		private float startRotY;
		private float startRotX;
		private bool startRotation;
		private bool initHighModel;
		
		public bool focusMode
		{
			get
			{
				return _focusMode;
			}
			
			set
			{
				// Setting the current value again returns early, so no tweens restart and no model
				// reloads.
				if(_focusMode == value)
				{
					return;
				}
				// initHighModel is cleared by Init, so the model is reloaded once for the current
				// _info on the first real focus change after each Init.
				if(initHighModel == false)
				{
					creature.gameObject.SetActive(true);
					creature.InitByMid( _info.mid);
					creature.LoadModel(true);
					initHighModel = true;
				}
				_focusMode = value;
				// Focused: creature parent to x 0, card to z 2, creature scale 16, card scale 8.
				// Unfocused: parent back to the x saved in Awake, card z 0, creature 11, card 16.
				float posX = _focusMode ? 0f : creatureBasePos.x;
				float posZ = _focusMode ? 2f : 0f;
				float sceleC = _focusMode ? 16f : 11f;
				float sceleX = _focusMode ? 8f : 16f;
				
				LeanTween
					.moveLocalX(creature.transform.parent.gameObject, posX, 0.5f)
					.setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);

                LeanTween
                    .scale(creature.gameObject, Vector3.one * sceleC, 0.5f)
					.setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);
				
				LeanTween
					.moveLocalZ(card.gameObject, posZ, 0.5f);
				
				LeanTween
					.scale (card.gameObject, Vector3.one * sceleX, 0.5f)
					.setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);

				if (!_focusMode) {
					// Leaving focus turns the creature back to a yaw of 170 and zeroes the
					// parent's tilt; entering focus turns it to 180 instead.
					LeanTween.rotate( creature.gameObject, new Vector3 (0f, 170f, 0f), 0.5f).setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);
					LeanTween.rotate( creature.transform.parent.gameObject, new Vector3(0, 0, 0), 0.5f).setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);
					currentQuaternion = Quaternion.Euler(0f, 0f, 0f);
					parentQuaternion = Quaternion.Euler(0,0,0);

					LightManager.ChangeToDeckEditorSetting();
					LightManager.ToggleUnuseLightsInModelViewer(true);
					MonoBehaviourSingleton<CameraManager>.Instance.ChangeBloom(CameraManager.BloomType.Default);
				}
				else
					LeanTween.rotate( creature.gameObject, new Vector3(0f, 180f, 0f), 0.5f).setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);
			}
		}
		
		public void Awake()
		{
			// Captured once here; leaving focus mode moves the creature's parent back to this x.
			creatureBasePos = creature.transform.parent.localPosition;
		}
		
		public void Init(CardInfo info, bool isDeckCardDetail = false)
		{
			initHighModel = false;
			_info = info;
			if (!isDeckCardDetail) {
				card.Init( info );
			}
			
			// UNIT and NET spells load the creature the same way and differ only in the flag
			// passed to the pedestal setup.
			if (info.spellType == (int)SpellType.UNIT || info.spellType == (int)SpellType.NET)
			{
				creature.gameObject.SetActive(true);
				creature.InitByMid( info.mid );
				creature.LoadModel(false);

				if (info.spellType == (int)SpellType.NET)
				{
					creature.pedestalSet.SetParamOnlyByCardInfo(MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard( info.mid ), true);
				}
				else
				{
					creature.pedestalSet.SetParamOnlyByCardInfo(MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard( info.mid ), false);
				}
				
			    creature.pedestalSet.LoadAutographMaterial(info.creatorId);
			}
			else
			{
				creature.gameObject.SetActive(false);
			}
		}
		
		private GameObject GetModel( int no )
		{
			// Indexes with a modulo, so it wraps: with 3 models, no 4 picks index 1.
			return listModel[no % listModel.Count];
		}
		
		void Update()
		{
			if(_focusMode)
				UpdateRotation();
		}

		/// <summary>
		/// Rotation starts on mouse-down and stops on mouse-up, and is skipped while more than one
		/// touch is active.
		/// </summary>
		private void UpdateRotation()
		{
			//タッチフラグをオン//
			if(Input.GetMouseButtonDown(0))
			{
				touchDown = true;
				//タッチ時の指の座標を保存//
				startPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			}
			//タッチフラグをオフ//
			if(Input.GetMouseButtonUp(0)){ touchDown = false; }

			//もしタッチされているなら//

			if(touchDown && Input.touchCount <= 1)
			{
				//オブジェクトの角度を保存//
				startRotY = creature.transform.localEulerAngles.y;
				startRotX = creature.transform.parent.localEulerAngles.x;

				//現在の指の座標を取得//
				Vector2 CurrentPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

				//スタートタッチの座標と現在タッチしている座標の差を出し、回転情報を作る(Y値)//
				float diffX = CurrentPoint.x - startPoint.x;
				float diffY = CurrentPoint.y - startPoint.y;
				
				// startPoint moves to the current point each frame, so only that frame's movement
				// is applied. At rate 0.5, moving 10 px right lowers yaw by 5 degrees, and moving
				// 10 px up raises the parent's pitch by 5.
				currentQuaternion = Quaternion.Euler(0, startRotY - diffX * rate, 0);
				parentQuaternion = Quaternion.Euler(startRotX + diffY * rate, 0, 0);
				
				startPoint = CurrentPoint;
				
				//オブジェクトに回転情報を入れる//
				creature.transform.parent.localEulerAngles = parentQuaternion.eulerAngles;
				creature.transform.localEulerAngles = currentQuaternion.eulerAngles;
			}
		}
		
		public bool bgVisible
		{
			set
			{
				// Cancelling earlier fades on the same object keeps a fade-in and a fade-out from
				// writing alpha at the same time.
				LeanTween.cancel(rendBG.gameObject);
                if (value)
                {
                    rendBG.gameObject.SetActive(true);
                    LeanTween.value(rendBG.gameObject, 0f, 1f, fadeBgDuration)
                        .setOnUpdate((float a) =>
                        {
                            // sharedMaterial changes the material asset itself, so every renderer
                            // using that material fades with it.
                            rendBG.sharedMaterial.SetFloat("_Alpha", a);
                        });
                }
                else
                {
                    // Fading out leaves the object active at alpha 0; only fading in re-activates
                    // it.
                    LeanTween.value(rendBG.gameObject, 1f, 0f, fadeBgDuration)
                        .setOnUpdate((float a) =>
                        {
                            rendBG.sharedMaterial.SetFloat("_Alpha", a);
                        });
                }
			}
		}
		
		public Renderer rendBG;
		public float fadeBgDuration;
		private Vector3 creatureBasePos;
		private CardInfo _info;
	}
}
