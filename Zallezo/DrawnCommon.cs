using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
    /// <summary>
    /// Drawn common.
    /// ビューのUI要素(ボタン等)となるDrawnObjectの基本クラス.
    /// </summary>
    public class DrawnCommon : MonoBehaviourExtends
    {
		/// <summary>
		/// ボタンに割り当てるトリガー
		/// </summary>
		/// <remarks>
		/// uGUIEventTriggerのプラグインを使用して、NGUIのボタンに割り当てています.
		/// </remarks>
		public UIEventTrigger trigger;
		
	    private bool isSelected;

		/// <summary>
		/// ホールド判定までの時間.
		/// </summary>
        [HideInInspector]
		public float HoldWaitTime = 0.5f;

	    /// <summary>
	    /// クリック可能フラグ.
	    /// カード検分の時点ではカードを押したままにしても扱いはクリックにするために、
	    /// ホールドが認められた時点でクリック不可にする
	    /// ようにしなければならないので、OnPressの段階ではtrueにしておく.
	    /// </summary>
	    private bool clickabled = true;

	    public DrawnCommon() {}

        /// <summary>
        /// イベント発火代理を表すハンドラ.
        /// </summary>
        public event EventHandler drawnCommonEvent;
        public delegate void EventHandler(object sender, DrawnCommonEventArgs e);

	    /// <summary>
	    /// Gets or sets a value indicating whether this <see cref="Zallezo.DrawnCommon"/> is selected.
	    /// </summary>
        /// <value><c>true</c> if selected; otherwise, <c>false</c>.</value>
		public virtual bool IsSelected
		{
			set
			{ 
				isSelected = value;
			}
			get
			{
				return isSelected;
			}
		}

		/// <summary>
		/// Awake.
		/// </summary>
		public override void Awake()
		{
			// trigger must be assigned before Awake; the three handlers are added once here.
			EventDelegate.Add(trigger.onClick, OnClick);
			EventDelegate.Add(trigger.onPress, OnPress);
			EventDelegate.Add(trigger.onRelease, OnRelease);
		}

        /// <summary>
        /// イベントを発生させる.
        /// </summary>
        /// <param name="e">Drawn Common Event</param>
		protected virtual void OnEvent(DrawnCommonEventArgs e)
		{
			if(drawnCommonEvent != null)
			{
				drawnCommonEvent(this, e);
			}
		}

		#region Event

		/// <summary>
		/// このオブジェクトがクリックされたときの処理を定義します.
		/// </summary>
		public void OnClick()
		{
			if(clickabled)
			{
				var e = new DrawnCommonEventArgs(DrawnCommonEventType.Click, this);
				OnEvent(e);
			}
		}

		/// <summary>
		/// このオブジェクトが押されたときの処理を定義します.
		/// </summary>
		public void OnPress()
		{
			// Restarting the hold timer on every press keeps only one hold coroutine running.
			StopCoroutine("CPressHold");
			StartCoroutine("CPressHold");
		}

		/// <summary>
		/// このオブジェクトから指を離したときの処理を定義します.
		/// </summary>
		public void OnRelease()
		{
			StopCoroutine("CPressHold");

			StopCoroutine("CEnableClick");
			StartCoroutine("CEnableClick");
		}

		/// <summary>
		/// カードを押し続けているときの処理.
		/// </summary>
		/// <returns>The hold.</returns>
		IEnumerator CPressHold()
		{
			// The hold fires after HoldWaitTime, 0.5 seconds by default.
			yield return new UnityEngine.WaitForSeconds(HoldWaitTime);
			// Clicks are blocked from the moment a hold is recognised, so the release after a hold
			// raises no Click; CEnableClick allows clicks again 0.1 seconds after the release.
			clickabled = false;
			var e = new DrawnCommonEventArgs(DrawnCommonEventType.Hold, this);
			OnEvent(e);
		}

		/// <summary>
		/// Cs the enable click.
		/// </summary>
		/// <returns>The enable click.</returns>
		IEnumerator CEnableClick()
		{
			yield return new UnityEngine.WaitForSeconds(0.1f);
			clickabled = true;
		}

		#endregion
    }
}
