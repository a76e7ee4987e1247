/*
 * Shows a single news banner. Init copies the NewsData title and, for any banner type other than
 * NoImage, the contents, and starts a coroutine that downloads the banner image. OnClick opens a
 * web view or the present list depending on eventType, and accepts at most one click per second.
 */
using UnityEngine;
using System.Collections;

namespace Zallezo
{
    public class NewsBase : MonoBehaviour
    {
        public UITexture bannerTex;
        public UILabel title;
        public UILabel contents;
        /// <summary>
        /// Set by Init, and read later by OnClick and CoLoadImage, so Init must run first.
        /// </summary>
        private NewsData _data;

        /// <summary>
        /// Time.time of the last accepted click; because it starts at 0, clicks during the first
        /// second of play are ignored.
        /// </summary>
        float clickTime = 0.0f;

        public void Init(NewsData data)
        {
            _data = data;

            if (title != null)
            {
                title.text = data.title;
            }

            // 画像無しタイプ以外はテキストが入る
            if (_data.bannerType != BannerType.NoImage && contents != null)
            {
                contents.text = data.contents;
            }

            if (_data.bannerType != BannerType.NoImage)
            {
                StartCoroutine(CoLoadImage());
            }
        }

        public void OnClick()
        {
            // For example, a click at 5.0 is accepted, one at 5.8 is ignored without updating
            // clickTime, and one at 6.1 is accepted because 6.1 - 5.0 > 1.
            if (Time.time - clickTime <= 1.0f) { return; }
            clickTime = Time.time;

            // EventType.Simple has no case, so clicking such a banner does nothing.
            switch (_data.eventType)
            {
                case NewsData.EventType.WebView:
                    ShowWebView();
                    break;
                case NewsData.EventType.PresentBox:
                    ShowPresentBox();
                    break;
            }
        }

        /// <summary>
        /// 外部サイトへ
        /// </summary>
        private void ShowWebView()
        {
			DialogWebViewCommon.Create("News", _data.informationUrl); 
        }

        /// <summary>
        /// プレゼントボックスへ
        /// </summary>
        private void ShowPresentBox()
        {
			DialogPresentList.Create ("Present List", null, string.Empty, string.Empty);
        }

        /// <summary>
        /// News用の画像を取ってくる
        /// </summary>
        IEnumerator CoLoadImage()
        {
            WWW www = new WWW(_data.bannerUrl);
            yield return www;

            // On a download error the banner keeps whatever texture its prefab already had.
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogWarning(www.error);
                yield break;
            }

            // LoadImage replaces the 512x512 starting size with the decoded image's own size.
            Texture2D tex = new Texture2D(512, 512);
            tex.LoadImage(www.bytes);
            bannerTex.mainTexture = tex;
        }
    }
}
