/*
 * Keeps one active set of connection and billing settings on a persistent singleton, exposed
 * through static properties that read and write the instance's setting. At Awake the Release entry
 * of the inspector-filled defaultDataList is copied into setting, and RevertToDefault repeats
 * that. host and port switch to a separate exam server pair, filled by SetExam, whenever the
 * static isProduction flag is false, and domain builds a URL from whichever pair is active. The
 * static properties need the singleton instance to exist before use.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Zallezo
{
public class SystemSetting : MonoBehaviourSingleton<SystemSetting> {
    /// <summary>
    /// Inspector-editable bundle of per-build values; entries in defaultDataList are told apart by
    /// publishType.
    /// </summary>
    [Serializable]
    public class SettingData 
    {
        [Space(15)]
        [SerializeField]
        public int socketVersion;
        public bool throughPurchase;
        public PublishType publishType = PublishType.Public;
        public string bundleIdentifier = "com.example.game2";
        public string host = "http://203.0.113.10:8800/";
        public int port = 8810;
        public string publicKey = string.Empty;

        /// <summary>
        /// Copies each field into a new object, so editing the active setting does not alter the
        /// defaultDataList entry it came from.
        /// </summary>
        public SettingData Clone()
        {
            return new SettingData
            {
                publishType = this.publishType, 
                bundleIdentifier = this.bundleIdentifier,
                host = this.host,
                port = this.port,
                socketVersion = this.socketVersion,
                publicKey = this.publicKey,
                throughPurchase = this.throughPurchase
            };
        }
    }

    
    /// <summary>
    /// Active settings, replaced by a copy whenever a matching default is found.
    /// </summary>
    [SerializeField]
    SettingData setting = new SettingData();
    [SerializeField]
    List<SettingData> defaultDataList = new List<SettingData>();

    #region アプリ参照用
    public static string playStoreUrlAndroid = "https://play.google.com/store/apps/details?id=com.example.game";

    /// <summary>
    /// Static, so it is shared and not saved with the component; false sends host and port to the
    /// exam server values.
    /// </summary>
    public static bool isProduction = true;
    #endregion

    public static string domain
    {
        get
        {
            return "http://" + host + ":" + port + "/";
        }
    }

    public static string host
    {
        get
        {
            return isProduction ? MonoBehaviourSingleton<SystemSetting>.Instance.setting.host : MonoBehaviourSingleton<SystemSetting>.Instance.exam_host;
        }
        set
        {
            // Writes go to the same pair that reads come from, so flipping isProduction between a
            // write and a read returns a different value.
            if (isProduction)
            {
                MonoBehaviourSingleton<SystemSetting>.Instance.setting.host = value;
            }
            else
            {
                MonoBehaviourSingleton<SystemSetting>.Instance.exam_host = value;
            }
        }
    }
    public static int port
    {
        get
        {
            return isProduction ? MonoBehaviourSingleton<SystemSetting>.Instance.setting.port : MonoBehaviourSingleton<SystemSetting>.Instance.exam_port;
        }
        set
        {
            if (isProduction)
            {
                MonoBehaviourSingleton<SystemSetting>.Instance.setting.port = value;
            }
            else
            {
                MonoBehaviourSingleton<SystemSetting>.Instance.exam_port = value;
            }
        }
    }
    public static int socketVersion
    {
        get
        {
            return MonoBehaviourSingleton<SystemSetting>.Instance.setting.socketVersion;
        }
        set
        {
            MonoBehaviourSingleton<SystemSetting>.Instance.setting.socketVersion = value;
        }
    }
    public static PublishType publishType
    {
        get
        {
            return MonoBehaviourSingleton<SystemSetting>.Instance.setting.publishType;
        }
        set
        {
            MonoBehaviourSingleton<SystemSetting>.Instance.setting.publishType = value;
        }
    }

    public static string bundleIdentifier
    {
        get
        {
            return MonoBehaviourSingleton<SystemSetting>.Instance.setting.bundleIdentifier;
        }
        set
        {
            MonoBehaviourSingleton<SystemSetting>.Instance.setting.bundleIdentifier = value;
        }
    }

    public static string publicKey
    {
        get { return MonoBehaviourSingleton<SystemSetting>.Instance.setting.publicKey; }
        set { MonoBehaviourSingleton<SystemSetting>.Instance.setting.publicKey = value; }
    }

    public static bool throughPurchase
    {
        get { return MonoBehaviourSingleton<SystemSetting>.Instance.setting.throughPurchase; }
        set { MonoBehaviourSingleton<SystemSetting>.Instance.setting.throughPurchase = value; }
    }

    /// <summary>
    /// null and 0 until SetExam runs, and read only while isProduction is false.
    /// </summary>
    string exam_host { get; set; }

    int exam_port { get; set; }

    public override void Awake()
    {
        base.Awake();
        // Kept across scene loads so the static properties keep pointing at the same settings.
        DontDestroyOnLoad(gameObject);
        LoadDefaultSetting();
    }

    void LoadDefaultSetting()
    {
        LoadDefaultSettingByType(PublishType.Release);
    }

    /// <summary>
    /// Picks the first entry tagged with the type; a type with no case falls back to Release.
    /// </summary>
    public void LoadDefaultSettingByType(PublishType type)
    {
        SettingData findSetting = null;
        switch (type)
        {
            case PublishType.Release:
                findSetting = defaultDataList.Find(a => a.publishType == PublishType.Release);
                break;
            case PublishType.Public:
                findSetting = defaultDataList.Find(a => a.publishType == PublishType.Public);
                break;
            case PublishType.Develop:
                findSetting = defaultDataList.Find(a => a.publishType == PublishType.Develop);
                break;
            default:
                findSetting = defaultDataList.Find(a => a.publishType == PublishType.Release);
                break;
        }

        // With no match, setting is left untouched.
        if (findSetting != null)
        {
            setting = findSetting.Clone();
        }
    }


    /// <summary>
    /// Drops runtime edits such as a changed host by copying the Release default again.
    /// </summary>
    public void RevertToDefault()
    {
        LoadDefaultSetting();
    }

    /// <summary>
    /// Affects host and port only while isProduction is false.
    /// </summary>
    public void SetExam(ProtocolResponse response)
    {
        exam_host = response.examServerHost;
        exam_port = response.examServerPort;
    }

}
}
/// <summary>
/// Build kind used to choose default settings; Public is 1 by position and Develop is set to 3.
/// </summary>
public enum PublishType
{
    Release = 0,
    /// <summary>
    /// テスト配布用のサーバに向けたビルド
    /// </summary>
    Public,
    Develop = 3,
}
