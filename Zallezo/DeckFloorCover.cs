/*
 * Slides a cover along its local z axis between an open and a closed position and notifies
 * listeners once each move ends. Setting IsOpen to a new value plays a sound effect, starts a
 * 0.5-second eased LeanTween move, and schedules onOpen or onClose to fire after the same 0.5
 * seconds. The events are static, so a listener hears every cover instance.
 */
using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// 蓋の表示を管理する
	/// </summary>
	public class DeckFloorCover : MonoBehaviour
    {
		public delegate void OnOpen();
		public static event OnOpen onOpen;

		public delegate void OnClose();
		public static event OnClose onClose;
		
		/// <summary>
		/// 開いた状態のローカルz座標
		/// </summary>
		private float openZ = - 0.0872f;

		/// <summary>
		/// 閉まった状態のローカルz座標
		/// </summary>
		private float closeZ;

		private bool _isOpen = false;

		public bool IsOpen
		{
			get {  return _isOpen; }

			set
			{
				// Assigning the value already held returns here, so it neither replays the sound
				// nor restarts the tween.
				if ( _isOpen == value ) return;

				_isOpen = value;
				
				if ( _isOpen )
					Open();
				else
					Close();
			}
		}
		
		private void Open()
		{
            // SE
            MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLA10_Deck_Open, SePlayType.Once);

			// 位置をアニメさせる
			LeanTween.moveLocalZ( gameObject, openZ, 0.5f ).setEase( MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1 );

			// オープンイベント
			LeanTween.delayedCall( 0.5f, () => { if ( onOpen != null ) onOpen(); } );
		}

		private void Close()
		{
			MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLA10_Deck_Open, SePlayType.Once);
			LeanTween.moveLocalZ( gameObject, closeZ, 0.5f ).setEase( MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1 );

			// クローズイベント
			LeanTween.delayedCall( 0.5f, () => { if ( onClose != null ) onClose(); } );
		}
	}
}
