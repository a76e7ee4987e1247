/*
 * A hidden debug panel on the login screen for choosing the server host and port. Typing d, b, g
 * in order makes it visible. It shows the current SystemSetting values, can swap in a preset per
 * PublishType, and saves edits under the custom host and port PlayerPrefs keys, which
 * LoginSubScene.InitConnectionInfo reads back on the next login.
 */
using UnityEngine;

namespace Zallezo
{
    public class LoginDebugPanel : MonoBehaviourExtends
    {
        public UIInput             inp_host            = null;
        public UIInput             inp_port            = null;
        public UILabel             ver_label           = null;

        /// <summary>
        /// Index into showKeyList of the next key expected; stays between 0 and 2.
        /// </summary>
        private int keyRightCount = 0;
        private string[] showKeyList = new string[3]{"d","b","g"};


        // Use this for initialization
        public void Start ()
        {
            ver_label.text = "ver: " + AppVersionChecker.GetVersion();

            ConnectInfoInit();
        }
        
        // Update is called once per frame
        public void Update ()
        {
            //キーいずれか押込みあり。
            if(Input.anyKeyDown)
            {
                // d→b→gの順でキーが入力されたら。
                if(Input.GetKeyDown(showKeyList[keyRightCount]))
                {
                    // Index 2 is the last key, g, so the sequence is complete. For example, d, b,
                    // x resets to 0. So does d, d, b, g: the second d misses b and only resets,
                    // and is not counted as a new start.
                    if(keyRightCount >= 2)
                    {
                        keyRightCount = 0;
                        // Only the panel alpha changes; the GameObject stays active either way.
                        ShowPanel(); 
                    }
                    else
                    {
                        keyRightCount++;
                    }
                }
                else
                {
                    keyRightCount = 0;
                }
            }

        }

        private void ConnectInfoInit()
        {
            // The inputs start with the values SystemSetting holds now, not with what is stored in
            // PlayerPrefs.
            inp_host.value = SystemSetting.host;
            inp_port.value = SystemSetting.port.ToString();
        }

        public void ShowPanel()
        {
            gameObject.GetComponent<UIPanel>().alpha = 1.0f;
        }
        
        public void HidePanel()
        {
            gameObject.GetComponent<UIPanel>().alpha = 0.0f;
        }

        public void ResetSetting()
        {
            // Removing both keys makes LoginSubScene.InitConnectionInfo keep the SystemSetting
            // defaults on the next login.
            PlayerPrefs.DeleteKey(PPKey.CustomHost);
            PlayerPrefs.DeleteKey(PPKey.CustomPort);

            SystemSetting.Instance.RevertToDefault();

            // The fields are read again after the revert so the inputs show whatever SystemSetting
            // now holds.
            inp_host.value = SystemSetting.host;
            inp_port.value = SystemSetting.port.ToString();
        }
        
        public void OnClickConfirm()
        {
            // Both values are stored as raw text, so the saved port is parsed again on the next
            // login.
            PlayerPrefs.SetString(PPKey.CustomHost, inp_host.value);
            PlayerPrefs.SetString(PPKey.CustomPort, inp_port.value);           
            SystemSetting.host = inp_host.value;
            // The port must be integer text. int.Parse throws otherwise, after the prefs and host
            // are already written, so HidePanel is not reached.
            SystemSetting.port = int.Parse(inp_port.value);            
            HidePanel();
        }

        public void OnClickLoadDevelop()
        {
            // This only loads the preset into SystemSetting and the inputs; nothing is written to
            // PlayerPrefs until OnClickConfirm.
            SystemSetting.Instance.LoadDefaultSettingByType(PublishType.Develop);
            inp_host.value = SystemSetting.host;
            inp_port.value = SystemSetting.port.ToString();
        }

        public void OnClickLoadPublic()
        {
            SystemSetting.Instance.LoadDefaultSettingByType(PublishType.Public);
            inp_host.value = SystemSetting.host;
            inp_port.value = SystemSetting.port.ToString();
        }

        public void OnClickLoadRelease()
        {
            SystemSetting.Instance.LoadDefaultSettingByType(PublishType.Release);
            inp_host.value = SystemSetting.host;
            inp_port.value = SystemSetting.port.ToString();
        }
    }
}
