/*
 * Singleton loading overlay with two modes. Play shows the circle sprite, hides the label, fades
 * the panel in and allows the animator to run. PlayWithLoading shows the label instead, sets alpha
 * to 1 at once and keeps the animator off. Stop fades the panel out. Each start call turns
 * InputMask on by default, but Stop turns it off only when asked. Awake starts the panel fully
 * transparent.
 */
using UnityEngine;

namespace Zallezo {
	public class LoadingCircle : MonoBehaviourSingleton<LoadingCircle>
	{
		private UIPanel _panel;
		/// <summary>
		/// The UIPanel and the Animator are both fetched on first use and cached.
		/// </summary>
		private UIPanel panel
		{
			get
			{
				if (_panel == null)
				{
					_panel = gameObject.GetComponent<UIPanel>();
				}
				return _panel;
			}
		}
		
		private Animator _anim;
		private Animator anim
		{
			get
			{
				if (_anim == null)
				{	
					_anim = gameObject.GetComponent<Animator>();
				}
				return _anim;
			}
		}
		
		public UILabel loadingLabel;
		public UISprite circleSprite;		
		private bool animEnabled;
		
		/// <summary>
		/// 読み込みエフェクトの再生
		/// </summary>
		public static void Play(bool inputMaskEnabled = true)
		{
			MonoBehaviourSingleton<LoadingCircle>.Instance.circleSprite.gameObject.SetActive(true);
			MonoBehaviourSingleton<LoadingCircle>.Instance.loadingLabel.gameObject.SetActive(false);
			MonoBehaviourSingleton<LoadingCircle>.Instance.animEnabled = true;
			
			UITweenManager.SimpleInAlpha(MonoBehaviourSingleton<LoadingCircle>.Instance.gameObject);
			
			if (inputMaskEnabled)
			{
				InputMask.enabled = true;
			}
		}
		
		/// <summary>
		/// 読み込みの再生
		/// </summary>
		public static void PlayWithLoading(bool inputMaskEnabled = true)
		{
			MonoBehaviourSingleton<LoadingCircle>.Instance.circleSprite.gameObject.SetActive(false);
			MonoBehaviourSingleton<LoadingCircle>.Instance.loadingLabel.gameObject.SetActive(true);
			MonoBehaviourSingleton<LoadingCircle>.Instance.panel.alpha = 1f;
			MonoBehaviourSingleton<LoadingCircle>.Instance.animEnabled = false;
			
			if (inputMaskEnabled)
			{
				InputMask.enabled = true;
			}
		}
		
		/// <summary>
		/// 読み込みエフェクトの停止
		/// </summary>
		public static void Stop(bool inputMaskDisabled = false)
		{
			UITweenManager.SimpleOutAlpha(MonoBehaviourSingleton<LoadingCircle>.Instance.gameObject);

			// With the default false, the input mask stays on after the overlay fades out.
			if (inputMaskDisabled)
			{
				InputMask.enabled = false;
			}
		}

		public override void Awake()
		{
			panel.alpha = 0;
		}
		
		private void Update()
		{
			// The animator runs only while the panel is visible above 0.01 alpha and the current
			// mode allows it. A faded-out overlay, or the label mode, therefore does not animate.
			if (panel.alpha <= 0.01f || animEnabled == false)
			{
				anim.enabled = false;
			}
			else if (animEnabled == true)
			{
				anim.enabled = true;
			}
		}
	}
}
