using UnityEngine;

namespace Zallezo
{
    public class DialogWebViewCommon : DialogBase
    {
        private string url { get; set; }
        private float pauseInTime { get; set; }
        private bool isClosing { get; set; }

        static public void Create(string title, string url)
        {
            var data = new DialogData();
            data.type = DialogType.DialogWebViewCommon;
            data.textData.Add("Title", title);
            data.eventData.Add("Close", null);
            var view = MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data) as DialogWebViewCommon;
 		    view.ShowWebView( url );
        }

        public override void InitUI()
        {
			pauseInTime = Time.realtimeSinceStartup;
        }

        private void ShowWebView(string url)
        {
            WebViewManager.Show( url );
        }

        public override void Close()
        {
            WebViewManager.Close();
            base.Close();
        }
#if UNITY_ANDROID
        void OnApplicationPause( bool isPause)
        {
			Debug.LT("pause",1);
			Close();
        }
		
		void OnApplicationFocus( bool status)
		{
		}
#endif

	}
}
