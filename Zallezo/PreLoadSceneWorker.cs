using UnityEngine;
using System.Collections;

using System.Collections.Generic;


namespace Zallezo
{
public class PreLoadSceneWorker : SceneWorker
	{
		public UITexture splashImage;

		public UITexture firstLoginImage;

		public UIPanel firstLoginPanel;

		[Header("フェードインアウト時間")]
		public float fadeDuration;

		[Header("表示時間")]
		public float dontFadeDuration;

		private float playEndTime
		{
			get{
				
				return fadeDuration + dontFadeDuration;
			}

		}

		private AsyncOperation ao;		//　使いまわし

		private float  loadStartTime;
		private bool isInit;		//プレファレンスの初期化済みかどうか

		private bool firstLoginFlg;


		public PreQualityType preQuality;

		private int preDefaultHeightResolution;
		private int preDefaultWidthResolution;
		private string expPath;

		private readonly int PRE_HIGH_RESOLUTION = 750;
		private readonly int PRE_LOW_RESOLUTION = 640;


		public override void Awake()
		{
			splashImage.alpha = 0;
			firstLoginPanel.alpha = 0;
			InitQualitySetting();
		}

		public override void	OnEnable() {

		}
		
		public override void	HandleLog(string condition, string stackTrace, LogType type) {

		}
		
		public override void	Start () {	
			QualityManager.SetFrameRate(QualityManager.HIGH_FPS);
			if(PlayerPrefs.GetInt(PPKey.FirstLogin,1) == 1)
			{
				firstLoginFlg =  true;
			}
			
			Screen.sleepTimeout =  ( ( int )SleepTimeout.NeverSleep );
			StartCoroutine(CoPlaySplash());
			
		}

		IEnumerator CoPlaySplash()
		{
			yield return StartCoroutine(CoCheckAndDownLoadOBB());

			yield return new WaitForSeconds(0.5f);
			TweenAlpha.Begin(splashImage.gameObject, fadeDuration, 1.0f);
			LeanTween.delayedCall(fadeDuration + 0.1f,()=>{
				if(!firstLoginFlg)
				{
					StartCoroutine(CoLoadAll());
				}else{
					EndSplash();
				}
			});

		}

		private IEnumerator CoLoadAll()
		{
			yield return StartCoroutine(CoLoadCore());
			yield return StartCoroutine(CoLoadMain());
			if(!firstLoginFlg)
			{
				EndSplash();
			}else{
				QualityManager.Init(preDefaultWidthResolution,preDefaultHeightResolution);
				ao.allowSceneActivation = true;
			}
		}

		private IEnumerator CoLoadCore()
		{
			loadStartTime = Time.time;
			ao = Application.LoadLevelAdditiveAsync("ApplicationCore");
			yield return ao.isDone;
		}

		private IEnumerator CoLoadMain()
		{
			ao = Application.LoadLevelAsync("Main");
			ao.allowSceneActivation = false;
			while(ao.progress < 0.9f)
			{
				yield return new WaitForEndOfFrame();
			}
		}

		private void EndSplash()
		{
			float delay = dontFadeDuration - (Time.time - loadStartTime);

			if(firstLoginFlg)
			{
				delay = dontFadeDuration;
			}
			if (delay < 0.1f) {
				delay = 0.1f;
			}
			LeanTween.delayedCall(delay,()=>{
				TweenAlpha.Begin(splashImage.gameObject,fadeDuration,0);
				LeanTween.delayedCall(fadeDuration + 0.1f,()=>{
					if(!firstLoginFlg)
					{
						QualityManager.Init(preDefaultWidthResolution,preDefaultHeightResolution);
						ao.allowSceneActivation = true;
					}else{
						ShowLoadLabel();
					}
				});
			});

		}


		private void ShowLoadLabel()
		{
			TweenAlpha.Begin(splashImage.gameObject,fadeDuration,0);
			LeanTween.delayedCall(fadeDuration + 0.1f,()=>{
				TweenAlpha.Begin(firstLoginPanel.gameObject,fadeDuration,1);
				LeanTween.delayedCall(fadeDuration + 0.1f,()=>{
					StartCoroutine(CoLoadAll());
				});
			});
		}

		#region Quality

		// プリファレンスのロードとQuality設定
		private void InitQualitySetting()
		{
			isInit = true;
			
			#if UNITY_ANDROID
			Debug.Log("qualityAndroid isLosSet");
			int LowFlag = PlayerPrefs.GetInt(PPKey.QualityLow,1);
				
			if(LowFlag == 0){
					//high
				preQuality = PreQualityType.High;
				}else{
					//y-low
					preQuality = PreQualityType.Low;
				}
			
			int fixedSize = preQuality == PreQualityType.High ? PRE_HIGH_RESOLUTION : PRE_LOW_RESOLUTION;
			ChangeScreenResolution(fixedSize);
			#endif
		}
		
		private void ChangeScreenResolution(int fixedHeight = 0)
		{
			// 定数変更
			if(preDefaultHeightResolution == 0)
			{ 
				preDefaultWidthResolution = Screen.width;
				preDefaultHeightResolution = Screen.height;
			}
			
			if(fixedHeight == 0)
			{
				fixedHeight = preDefaultHeightResolution;
			}
			
			
			float shorteningRate = (float)fixedHeight / (float)preDefaultHeightResolution;
			if(shorteningRate > 1.0f)
			{
				shorteningRate = 1.0f;
			}

			int setWidth = (int)(preDefaultWidthResolution*shorteningRate);
			int setHeight = (int)(preDefaultHeightResolution*shorteningRate);
			Screen.SetResolution(setWidth, setHeight, true);
		}
		#endregion


		#region OBB
		
		private IEnumerator CoCheckAndDownLoadOBB()
		{
			yield break;
		}
		
		
		
		private IEnumerator CoDownloadOBB()
		{
			string mainPath = null;
			while(mainPath == null)
			{
				yield return new WaitForSeconds(0.5f);
				mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			}
			
			WWW www = WWW.LoadFromCacheOrDownload("file://" + mainPath, 0);
			yield return www;
			
			if(www.error != null)
			{
			}
		}
#endregion
	}
}
