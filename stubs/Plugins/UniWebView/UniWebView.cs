// Stand-in for the UniWebView plug-in's UniWebView: a web view component. Nothing is drawn or
// fetched; it keeps its url, insets and shown state, and Load reports the page as loaded on the
// next frame (OnLoadComplete(this, true, null)), showing it then if autoShowWhenLoadComplete.
// No page sends messages, key codes or close requests, so those events are never raised.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
	public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);
	public delegate void ReceivedKeyCodeDelegate(UniWebView webView, int keyCode);
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

	public event LoadCompleteDelegate OnLoadComplete;
	public event ReceivedMessageDelegate OnReceivedMessage;
	public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;
	public event ReceivedKeyCodeDelegate OnReceivedKeyCode;
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;

	public string url;
	public bool loadOnStart;
	public bool autoShowWhenLoadComplete;
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

	bool shown;

	void Start()
	{
		if (loadOnStart) Load();
	}

	public void Load()
	{
		NextFrame.Post(() =>
		{
			if (this == null) return;
			if (OnLoadComplete != null) OnLoadComplete(this, true, null);
			if (autoShowWhenLoadComplete) Show();
		});
	}

	public void Show()
	{
		shown = true;
	}

	public void Hide()
	{
		shown = false;
	}

	public void CleanCache()
	{
	}
}

/// <summary>Stand-in for the UniWebView plug-in's UniWebViewEdgeInsets: the margins of the view, in pixels.</summary>
[Serializable]
public class UniWebViewEdgeInsets
{
	public int top;
	public int left;
	public int bottom;
	public int right;

	public UniWebViewEdgeInsets(int top, int left, int bottom, int right)
	{
		this.top = top;
		this.left = left;
		this.bottom = bottom;
		this.right = right;
	}
}
