/*
 * Lays out news banners from top to bottom inside a scroll view, built from
 * ApplicationModel.informationList. UpdateNews runs on Start: it destroys the old banners, resets
 * the layout cursor and, during the battle tutorial, only hides the background. Otherwise it
 * creates banners in this order: Big, Half, a present-box notice, then NoImage. CreateNews picks
 * the prefab and height for each banner type and moves _currentPosY down. Half banners fill a row
 * in pairs, first left then right. Finally the scroll bar is reset.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zallezo
{
    public class NewsManager : MonoBehaviour
    {
        public UISprite backgroud;
        
        public GameObject noImagePrefab;
        public GameObject normalPrefab;
        public GameObject bigPrefab;
        

        public GameObject grid;
        public UIScrollView scrollView;
        public UIScrollBar bar;

        /// <summary>
        /// This counter is reset in UpdateNews, so each refresh starts the first Half banner on the
        /// left.
        /// </summary>
        private int _countNormalType = 0;
        /// <summary>
        /// Layout sizes that CreateNews uses for banner heights, horizontal offsets and gaps
        /// between rows.
        /// </summary>
        public int noImageHeight = 80;
        public int hasImageHeight = 264;
        public int allSizeWidth = 1088;
        public int margin = 10;      

        public int halfSizeWidth
        {
            get{return allSizeWidth / 2;}
        }

        public int quarterSizeWidth
        {
            // Centre offset of a Half banner from the middle of the full width, for example 1088 /
            // 4 = 272.
            get { return allSizeWidth / 4; }
        }

        /// <summary>
        /// _currentPosY is also reset in UpdateNews, so each refresh places banners from the top
        /// again.
        /// </summary>
        private int _currentPosY = 400;

        /// <summary>
        /// Records every created banner so that ClearNewsList can destroy it on the next refresh.
        /// </summary>
        private List<NewsBase> newsBaseList = new List<NewsBase>();
        
        void Start()
        {
            UpdateNews();
        }

        public void Create(List<NewsData> newsList)
        {
            foreach (NewsData data in newsList)
            {
                CreateNews(data);
            }
        }

        /// <summary>
        /// チュートリアルの場合はお知らせ領域を非表示にする。
        /// </summary>
        private void HideAll()
        {
            backgroud.gameObject.SetActive(false);
        }

        public void UpdateNews()
        {
            //既存のバナーを全削除
            ClearNewsList();
            // Must match the field initializer so that each refresh starts from the same top
            // position.
            _currentPosY = 400;
            _countNormalType = 0;

            if (MonoBehaviourSingleton<ApplicationModel>.Instance.battleTutorial)
            {
                HideAll();
                // Returns after the clear, so no banners exist while the tutorial is active.
                return;
            }

            List<NewsData> newsDataList = new List<NewsData>();
            if (MonoBehaviourSingleton<ApplicationModel>.Instance.informationList != null)
            {
                foreach (InformationInfo info in MonoBehaviourSingleton<ApplicationModel>.Instance.informationList)
                {
                    NewsData newsData = new NewsData(info);
                    newsDataList.Add(newsData);
                }
            }
            //　順番：大　半分　プレゼント　無し
            this.Create(newsDataList.FindAll(a => a.bannerType == BannerType.Big));
            this.Create(newsDataList.FindAll(a => a.bannerType == BannerType.Half));
            CreatePresentNews();
            this.Create(newsDataList.FindAll(a => a.bannerType == BannerType.NoImage));


            scrollView.UpdateScrollbars();
            // Moves the scroll bar to 0 after the scrollbars are recalculated, then UpdatePosition
            // applies it to the view.
            bar.value = 0.0f;
            scrollView.UpdatePosition();
        }

        private void CreateNews(NewsData data)
        {
            GameObject obj = null;
            int height = 0;
            int posX = 0;
            switch (data.bannerType)
            {

                case BannerType.Big:
                    obj = bigPrefab;
                    height = (hasImageHeight);
                    break;
                case BannerType.Half:
                    obj = normalPrefab;
                    height = (hasImageHeight);
                    _countNormalType++;
                    // The first Half banner (count 1) goes to x = -272 and the second (count 2) to
                    // x = +272, alternating from there.
                    posX = _countNormalType % 2 == 1 ? -quarterSizeWidth : quarterSizeWidth;
                    break;
                case BannerType.NoImage:
                    obj = noImagePrefab;
                    height = noImageHeight;
                    break;
                default:
                    // Banner types other than these three are skipped and do not move the cursor
                    // or change the Half count.
                    return;
            }

            //　ノーマルタイプが右に来るときはズレる
            if (data.bannerType == BannerType.Half && _countNormalType % 2 == 0)
            {
                // Trace from Y = 400 with height 264 and margin 10: Half #1 is placed at 268 and
                // leaves the cursor at 126; Half #2 moves it back up to 400, is placed at 268
                // beside #1, and leaves it at 126 again.
                _currentPosY = _currentPosY + height + margin;
            }

            _currentPosY = _currentPosY - height / 2;

            GameObject newsObj = NGUITools.AddChild(grid, obj);
            newsObj.transform.localPosition = new Vector3(posX, _currentPosY, 0);

            NewsBase newsBase = newsObj.GetComponent<NewsBase>();
            newsBase.Init(data);

            //　基本一個分下げて次に備える、高さ差によってここで調整
            _currentPosY = _currentPosY - height / 2 - margin;

            newsBaseList.Add(newsBase);
        }

        private void CreatePresentNews()
        {
            // An empty presentList adds no notice.
            if (MonoBehaviourSingleton<ApplicationModel>.Instance.presentList.Length <= 0) { return; }

            // Built with the title-only constructor and the PresentBox event type, so clicking it
            // opens the present list instead of a web page.
            NewsData newsData = new NewsData(TXT_Menu.Notice_Gifts, NewsData.EventType.PresentBox);
            this.CreateNews(newsData);
        }

        private void ClearNewsList()
        {
            foreach (NewsBase newsBase in newsBaseList)
            {
                NGUITools.Destroy(newsBase.gameObject);
            }

            newsBaseList.Clear();
        }
    }
}
