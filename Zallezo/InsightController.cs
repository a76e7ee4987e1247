/*
 * Tracks a stamina count that tops out at MAXSTAMINA, plus a countdown to the next point, and
 * draws both on NGUI widgets every frame. UpdateStamina seeds the count and remaining seconds from
 * ApplicationModel's userInfo and records the current time. recoverTime works out the remaining
 * seconds from that recorded time. Update adds a point when the countdown reaches zero, which
 * restarts the countdown at MAXRECOVERTIME, and then redraws unless userInfo is null.
 */
using UnityEngine;

namespace Zallezo {
	public class InsightController : MonoBehaviourSingleton<InsightController>
	{
		private const int MAXSTAMINA = 5;
		public const int MAXRECOVERTIME = 1800;
		
		public int staminaNum
		{
			get
			{
				return _staminaNum;
			}
			private set
			{
				_staminaNum = value;
			}
		}
		public UILabel staminaLabel;
		public int consumptionStamina;
		public UILabel staminaRecoveryTimeLabel;
		public UIProgressBar progressBar;
		
		/// <summary>
		/// Remaining seconds are the base time minus real time elapsed since lastUpdateTime,
		/// clamped at zero. For example, a base of 1800 with 100 s elapsed gives 1700, which the
		/// view shows as "28:20".
		/// </summary>
		public float recoverTime
		{
			get
			{
				if (baseRecoverTime - (Time.realtimeSinceStartup - lastUpdateTime) < 0)
				{
					return 0;
				}
				else
				{
					return (baseRecoverTime - (Time.realtimeSinceStartup - lastUpdateTime));
				}
			}
		}
		
		// スタミナ表示用 //
		private int _staminaNum;
		private float lastUpdateTime;
		// スタミナ表示用 //
		
		// スタミナ回復用 //
		private float staminaTimer;
		private float baseRecoverTime;
		// スタミナ回復用 //
		
		/// <summary>
		/// GameScene等swfのロード後にスタミナを更新する必要が有る場合呼び出します
		/// </summary>
		public void UpdateStamina()
		{
			baseRecoverTime = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.staminaRecoverTime;
			staminaNum = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.stamina;
			lastUpdateTime = Time.realtimeSinceStartup;
		}
		
		private void Update ()
		{
			// スタミナ回復 //
			if (recoverTime <= 0 || staminaNum >= MAXSTAMINA)
			{
				// Runs whenever the countdown is zero, or stamina is already at the cap. At the
				// cap, each frame keeps the countdown pinned at 0.
				IncStaminaNum();
			}
			// スタミナ回復 //
			
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo == null)
			{
				return;
			}
			
			// スタミナを表示 //
			UpdateView();
			// スタミナを表示 //
		}
		
		/// <summary>
		/// スタミナ表示更新
		/// </summary>
		private void UpdateView()
		{
			// UISprite
			progressBar.value = (float)staminaNum / MAXSTAMINA;
			
			// UILabel
			// [1/5]状態の表示
			staminaLabel.text = staminaNum.ToString() + "/" + MAXSTAMINA.ToString();
			// スタミナ回復までの時間
			staminaRecoveryTimeLabel.text = ((int)recoverTime / 60).ToString("D2") + ":" + ((int)recoverTime % 60).ToString("D2");
		}
		
		/// <summary>
		/// スタミナの回復
		/// </summary>
		private void IncStaminaNum()
		{
			// Below the cap, one point is added and a full 1800 s countdown restarts from now. At
			// the cap, the base drops to 0, so the label reads 00:00.
			if (staminaNum < MAXSTAMINA)
			{
				staminaNum++;
				// 回復時間を初期値に戻す
				baseRecoverTime = (float)MAXRECOVERTIME;
				lastUpdateTime = Time.realtimeSinceStartup;
			}
			else
			{
				baseRecoverTime = 0;
				lastUpdateTime = Time.realtimeSinceStartup;
			}
		}
	}
}
