/*
 * Base view for anything shown on the board, holding the latest PermanentInfo in currentParam and
 * reading pid, dcid, side, position, power, active and guardTarget through it. Subclasses override
 * the virtual model, pedestal and animation hooks; here they do nothing or give null. Touch input
 * arrives through OnPress and OnClick and goes out as DrawnCardEventType events on drawnCardEvent.
 * A press-and-hold timer turns a long press into Hold and suppresses the click that follows it.
 * CreatePhantom clones the view for the attack effect.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// Drawn permanent.
	/// 盤上に出現したもの(Permanent)のビューに属するオブジェクトの基底クラスです.
	/// DrawnChampion, DrawnCreature, DrawnEnchantが継承します.
	/// </summary>
	public class DrawnPermanent : MonoBehaviourExtends
	{
		/// <summary>
		/// 石化演出のパラメータ.
		/// </summary>
		[Serializable]
		public class StoneParams
		{
			public float duration = 1.5f;
			public AnimationCurve curve = new AnimationCurve();
		}

		/// <summary>
		/// PermanentInfoに存在するパラメータ.
		/// </summary>
		public PermanentInfo currentParam = new PermanentInfo();

		/// <summary>
		/// PermanentTypeの値.
		/// </summary>
		public int permanentType;

		/// <summary>
		/// 盤上の並び順.
		/// </summary>
		public int numberInBoard;

		/// <summary>
		/// 攻撃演出の分身か.
		/// </summary>
		public bool isPhantom;

		public StoneParams stoneParams = new StoneParams();

		/// <summary>
		/// 石化中か.
		/// </summary>
		protected bool isDestroying;

		protected bool isSelected;

		/// <summary>
		/// Set only when the hold timer fires. OnClick reads it to drop the click after a hold, and
		/// the next press clears it.
		/// </summary>
		bool isHeld;

		/// <summary>
		/// ホールド判定までの時間.
		/// </summary>
		[HideInInspector]
		public float HoldWaitTime = 0.5f;

		/// <summary>
		/// イベント発火代理を表すハンドラ.
		/// </summary>
		public delegate void EventHandler(object sender, DrawnCardEventArgs e);
		/// <summary>
		/// One delegate receives every event type; while it is null, OnEvent raises nothing.
		/// </summary>
		public EventHandler drawnCardEvent;

		/// <summary>
		/// These accessors read and write currentParam, so replacing it in UpdateParam changes all
		/// of them at once.
		/// </summary>
		public int pid
		{
			get { return currentParam.pid; }
			set { currentParam.pid = value; }
		}

		public int dcid
		{
			get { return currentParam.dcid; }
			set { currentParam.dcid = value; }
		}

		public int side
		{
			get { return currentParam.side; }
			set { currentParam.side = value; }
		}

		public int position
		{
			get { return currentParam.position; }
		}

		public int power
		{
			get { return currentParam.power; }
		}

		public int active
		{
			get { return currentParam.active; }
		}

		public int guardTarget
		{
			get { return currentParam.guardTarget; }
		}

		/// <summary>
		/// 選択されているかどうか.
		/// </summary>
		public bool IsSelected
		{
			get { return isSelected; }
			set { isSelected = value; }
		}

		public virtual bool IsDestroying
		{
			get { return isDestroying; }
			set { isDestroying = value; }
		}

		/// <summary>
		/// Permanentクラスを継承したもの全てに存在するプロパティ.
		/// </summary>
		public virtual int masterMid
		{
			get { return 0; }
		}

		public virtual int rarity
		{
			get { return 1; }
		}

		public virtual ModelController mc { get; set; }

		public virtual GameObject model
		{
			// Null until a subclass supplies mc, so the base renderer below is null too.
			get { return mc != null ? mc.normalModel : null; }
		}

		public new virtual Renderer renderer
		{
			get { return model != null ? model.GetComponent<Renderer>() : null; }
		}

		public virtual PermanentStatusOn3D statusUI { get; set; }

		public virtual PedestalSet pedestalSet
		{
			get { return null; }
		}

		public virtual GameObject pedestal
		{
			get { return pedestalSet != null ? pedestalSet.gameObject : null; }
		}

		public virtual GameObject modelsContainer
		{
			get { return null; }
		}

		/// <summary>
		/// モデルを持つもの(チャンピオン, クリーチャー)か.
		/// </summary>
		public bool IsCharacter()
		{
			// Enchants and any other type count as non-characters here.
			return permanentType == PermanentType.Creature || permanentType == PermanentType.DrawChampion;
		}

		/// <summary>
		/// パラメータをアップデート.
		/// </summary>
		public virtual void UpdateParam(PermanentInfo pinfo)
		{
			currentParam = pinfo;
		}

		public virtual void SetModel(GameObject pref)
		{
		}

		public virtual void LoadModel(bool isHigh = false)
		{
		}

		public virtual void DestroyModel()
		{
		}

		public virtual void PlayAnimation(AnimationType type)
		{
		}

		public virtual void SetStoneMaterialColor(Color c)
		{
		}

		public virtual void DisableParamVisible()
		{
		}

		/// <summary>
		/// 攻撃演出用の分身を作る. 分身はプールされず、演出後に破棄される.
		/// </summary>
		public DrawnPermanent CreatePhantom(Material mat)
		{
			// The clone takes the same parent and local transform, so it appears exactly over the
			// original.
			var go = Instantiate(gameObject) as GameObject;
			go.transform.parent = transform.parent;
			go.transform.localPosition = transform.localPosition;
			go.transform.localRotation = transform.localRotation;
			go.transform.localScale = transform.localScale;

			var phantom = go.GetComponent<DrawnPermanent>();
			phantom.isPhantom = true;
			// Cleared so the phantom raises no card events to the original's handler.
			phantom.drawnCardEvent = null;
			var rend = phantom.renderer;
			// With no renderer or no mat, the phantom keeps the original's look.
			if (rend != null && mat != null)
			{
				rend.material = mat;
			}
			return phantom;
		}

		/// <summary>
		/// イベントを発生させる.
		/// </summary>
		protected void OnEvent(DrawnCardEventType type)
		{
			if (drawnCardEvent != null)
			{
				drawnCardEvent(this, new DrawnCardEventArgs(type, this));
			}
		}

		/// <summary>
		/// クリックされたとき. ホールドの後のクリックは送らない.
		/// </summary>
		public void OnClick()
		{
			if (!isHeld)
			{
				OnEvent(DrawnCardEventType.Click);
			}
		}

		/// <summary>
		/// 押されたとき、離されたとき.
		/// </summary>
		public void OnPress(bool isDown)
		{
			// Stopping by name works because the timer is started by name below. Every press or
			// release cancels a pending hold, so releasing before HoldWaitTime sends Release with
			// no Hold.
			StopCoroutine("CPressHold");
			if (isDown)
			{
				// Example: press, then release after 0.6 s with the default 0.5 s wait. The events
				// are Press, Hold at 0.5 s and Release, and the click that follows is dropped.
				// Releasing at 0.3 s sends Press and Release, and the click goes through.
				isHeld = false;
				OnEvent(DrawnCardEventType.Press);
				StartCoroutine("CPressHold");
			}
			else
			{
				OnEvent(DrawnCardEventType.Release);
			}
		}

		IEnumerator CPressHold()
		{
			// WaitForSeconds counts scaled game time, so the hold wait changes with
			// Time.timeScale.
			yield return new WaitForSeconds(HoldWaitTime);
			isHeld = true;
			OnEvent(DrawnCardEventType.Hold);
		}
	}
}
