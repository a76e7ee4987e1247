/*
 * Switches the 3D background between two groups of objects, detail and simple, with only one group
 * meant to show at a time. Awake makes sure each listed object has a RoomObject that records its
 * colors, and marks the simple group to go dark. ChangeToSimple and ChangeToDetail return early if
 * that state is already current. Otherwise they cancel tweens on the manager, wait the given
 * delay, fade out the current group, then fade in the other group after the outgoing group's
 * duration. The state field changes at once, not when the fade ends.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zallezo {
	/// <summary>
	/// ３Dシーン内の背景オブジェクトの管理
	/// </summary>
	public class RoomManager : MonoBehaviourSingleton<RoomManager>
	{
		[System.Serializable]
		public class DelayDefs
		{
			public float battleEnd;
		}
		public DelayDefs delayDefs;
		
		// 2つの状態の内メインとなっている方
		public enum State
		{
			Detail,		// 詳細
			Simple,		// 簡易
		};
		/// <summary>
		/// Starts as Detail, the enum's zero value, so ChangeToDetail does nothing until
		/// ChangeToSimple has run.
		/// </summary>
		private State state;
		
		public List<GameObject> detailBackList = new List<GameObject>();
		public List<GameObject> simpleBackList = new List<GameObject>();
		public float detailTweenDuration = 1f;
		public float simpleTweenDuration = 1f;
		
		public override void Awake()
		{
			base.Awake();
		
			foreach (GameObject back in detailBackList)
			{
				if (back == null)
				{
					continue;
				}
				
				RoomObject script = back.transform.GetComponent<RoomObject>();
				if (script == null)
				{
					// Objects listed without a RoomObject get one added, so every listed entry can
					// be faded later.
					script = back.AddComponent<RoomObject>();
				}
				
				script.Init();
			}
		
			foreach (GameObject back in simpleBackList)
			{
				if (back == null)
				{
					continue;
				}
				
				RoomObject script = back.transform.GetComponent<RoomObject>();
				if (script == null)
				{
					script = back.AddComponent<RoomObject>();
				}
				
				// Must be set before Init, because Init checks it to darken the group right after
				// recording the colors.
				script.darkAfterInit = true;
				script.Init();
			}
		}
		
		public void Start()
		{
			// Awake関数での初期化時にアクティブが False にならない問題が有る為、
			// Init関数の実行タイミングが遅くなることを利用してDarkモードを表示
			foreach (GameObject back in simpleBackList)
			{
				// Unlike Awake, this loop does not skip null entries.
				RoomObject script = back.GetComponent<RoomObject>();
				script.InitDark();
			}
		}
		
		#region Static
		static public void ChangeToSimple(float delay = 0.01f)
		{
			if( MonoBehaviourSingleton<RoomManager>.Instance.state == State.Simple )
			{
				return;
			}
			
			LeanTween.cancel(MonoBehaviourSingleton<RoomManager>.Instance.gameObject );
			LeanTween.delayedCall(delay, () =>
            {
				// Detailのクローズ後Simpleのオープン
				ToggleDetail(false);
				// The inner wait uses detailTweenDuration so the simple group fades in only after
				// the detail fade ends. With delay 0.01 and a duration of 1, it starts at about
				// 1.01 s.
				LeanTween.delayedCall(MonoBehaviourSingleton<RoomManager>.Instance.gameObject, MonoBehaviourSingleton<RoomManager>.Instance.detailTweenDuration, () =>
                {
					ToggleSimple(true);
                });
			});
			// Set before the transition finishes, so a repeat call during the fade returns early.
			MonoBehaviourSingleton<RoomManager>.Instance.state = State.Simple;
		}
		
		static public void ChangeToDetail(float delay = 0.01f)
		{
			if( MonoBehaviourSingleton<RoomManager>.Instance.state == State.Detail )
			{
				return;
			}

			// すべてのデレゲートコールを破棄
			LeanTween.cancel(MonoBehaviourSingleton<RoomManager>.Instance.gameObject);
			LeanTween.delayedCall(delay, () =>
            {
				// Simpleのクローズ後Detailのオープン
				ToggleSimple(false);
				LeanTween.delayedCall(MonoBehaviourSingleton<RoomManager>.Instance.gameObject, MonoBehaviourSingleton<RoomManager>.Instance.simpleTweenDuration, () =>
                {
					ToggleDetail(true);
                });
			});
			MonoBehaviourSingleton<RoomManager>.Instance.state = State.Detail;
		}
				
		/// <summary>
		/// Fades each simple object in or out over simpleTweenDuration. Objects without a
		/// RoomObject are skipped.
		/// </summary>
		static private void ToggleSimple(bool isShow)
		{
			RoomManager mgr = MonoBehaviourSingleton<RoomManager>.Instance;
			foreach (GameObject simpleBack in mgr.simpleBackList)
			{
				RoomObject script = simpleBack.GetComponent<RoomObject>();
				if (script == null)
				{
					continue;
				}
				
				if (isShow)
				{
					script.Show(mgr.simpleTweenDuration);
				}
				else
				{	
					script.Hide(mgr.simpleTweenDuration);
				}
			}
		}
		
		/// <summary>
		/// Same as ToggleSimple, but for the detail group, using detailTweenDuration.
		/// </summary>
		static private void ToggleDetail(bool isShow)
		{
			RoomManager mgr = MonoBehaviourSingleton<RoomManager>.Instance;
			foreach (GameObject detailBack in mgr.detailBackList)
			{
				RoomObject script = detailBack.GetComponent<RoomObject>();
				if (script == null)
				{
					continue;
				}
				
				if (isShow)
				{
					script.Show(mgr.detailTweenDuration);
				}
				else
				{
					script.Hide(mgr.detailTweenDuration);
				}
			}
		}
		#endregion
		
		// Inspector上でテスト実行時のみ利用する。バトル終了時の演出を再現する為に利用する。
		[ContextMenu("ToSimple")]
		public void TestToSimple()
		{
			ChangeToSimple();
		}
		[ContextMenu("ToDetail")]
		public void TestToDetail()
		{
			ChangeToDetail();
		}
	}
}
