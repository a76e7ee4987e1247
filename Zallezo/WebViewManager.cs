/*
 * Opens a URL in a web view fitted inside a centered frame of the screen and closes it on request.
 * Start turns the 1080-pixel reference insets into fractions of height, and _Show scales them to
 * the current resolution from QualityManager, so Start must have run before Show. Show and Close
 * are static and act on the singleton; closing destroys the web view component, and the next Show
 * adds a fresh one.
 */
using UnityEngine;

namespace Zallezo
{
public class WebViewManager : MonoBehaviourSingleton<WebViewManager>
{
	private int height {
		get {
			return MonoBehaviourSingleton<QualityManager>.Instance.defaultHeightResolution;
		}
	}

	private int width {
		get {
			return MonoBehaviourSingleton<QualityManager>.Instance.defaultWidthResolution;
		}
	}
	private int baseHeight = 1080;

	private int topInset = 300;
	private int bottomInset = 95;
	private int halfWidth = 544;

	private float topInsetByHeight;
	private float bottomInsetByHeight;
	private float halfWidthByHeight;

	UniWebView web;

	// Use this for initialization
	void Start ()
	{
		// Ratios let the insets follow screen height; e.g. at height 720, top is 720×300/1080 =
		// 200 and bottom is 63.
		topInsetByHeight = (float)topInset / (float)baseHeight;
		bottomInsetByHeight = (float)bottomInset / (float)baseHeight;
		halfWidthByHeight = (float)halfWidth / (float)baseHeight;
	}

	public static void Show(string url)
	{
		Debug.Log("webview url : " + url);
		MonoBehaviourSingleton<WebViewManager>.Instance._Show (url);
	}

	void _Show(string url)
	{
		if (gameObject.GetComponent<UniWebView> () == null) {
			gameObject.AddComponent<UniWebView> ();
		}
		web = GetComponent<UniWebView> ();
		web.insets.top = (int)(height * topInsetByHeight);
		web.insets.bottom = (int)(height * bottomInsetByHeight);
		// Centers a frame 1088/1080 of the height wide: at 1280×720, 640 − 720×544/1080 ≈ 277 on
		// each side; a screen narrower than the frame gives negative insets.
		web.insets.left = (int)(width / 2 - height * halfWidthByHeight);
		web.insets.right = (int)(width / 2 - height * halfWidthByHeight);

		// Load and Show are called explicitly below.
		web.autoShowWhenLoadComplete = false;
		web.loadOnStart = false;

		web.CleanCache();
		web.OnWebViewShouldClose += OnWebViewShouldClose;
		web.OnReceivedMessage += OnReceivedMessage;
		web.OnReceivedKeyCode += OnReceivedKeyCode;
		web.OnLoadComplete += OnLoadComplete;
		web.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;

		web.url = url;
		web.Load ();
		web.Show ();
	}


	private bool OnWebViewShouldClose(UniWebView webView)
	{
		// Only the view this manager opened is closed here; any other view gets false.
		if (webView == web) {
			Close ();
			web = null;
			return true;
		}
		return false;
	}

	private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
	{
		string debug = "WebView-Message | path:" + message.path;
		debug += " args:{";
		foreach (var keyValue in message.args)
		{
			debug = debug + keyValue.Key + ":" + keyValue.Value + ",";
		}
		debug += "}";
		Debug.Log(debug);
	}

	private void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
	{

	}

	void OnEvalJavaScriptFinished(UniWebView webView, string result)
	{

	}

	void OnReceivedKeyCode(UniWebView webview, int keyCode)
	{

	}

	public static void Close()
	{
		// Nothing to do when no view is open.
		if (MonoBehaviourSingleton<WebViewManager>.Instance.web == null)
		{
			return;
		}
		MonoBehaviourSingleton<WebViewManager>.Instance.web.Hide();
		Destroy(MonoBehaviourSingleton<WebViewManager>.Instance.web);
	}
}
}
