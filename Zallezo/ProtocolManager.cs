/*
 * Sends protocol requests to the server one at a time and hands each outcome back to its service
 * object. The static Request methods start CoRequest on the singleton. CoRequest waits for its
 * turn in a token queue, packs the service's request object with MsgPack, runs the bytes through
 * CryptUtil.CryptBytes and posts them with WWW, then polls until the reply arrives or the timeout
 * passes. A reply goes through CryptBytes again and is unpacked into the service's response type,
 * and its userId, session and masterVersion are stored for the headers of later requests. Awake
 * must run first: it creates the queue and sets ProtocolRequest's static defaults, which request
 * objects copy only when they are constructed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zallezo.ProtocolService;
using MsgPack;

namespace Zallezo
{
    /// <summary>
    /// Awake keeps this object alive across scene loads, so the session values and the wait queue
    /// last for the whole run.
    /// </summary>
    public class ProtocolManager : MonoBehaviourSingleton<ProtocolManager>
    {
        /// <summary>
        /// All three hold what the most recent parsed reply carried, whatever its result code.
        /// Before sending a SessionService or AccountService request, userId and sessionId are
        /// reset, but the master version is not.
        /// </summary>
        public string SessionId { get { return sessionId; } }
        public int UserId { get { return userId; } }
        public int CurrentMasterVersion { get { return currentMasterVersion; } }

        /// <summary>
        /// Default for Request(service). The timeout is compared against Time.time, so it runs in
        /// scaled game time and stops advancing while Time.timeScale is 0.
        /// </summary>
        private const float TIMEOUT_SEC = 60f;
        /// <summary>
        /// A null sessionId or a userId of 0 means "none", and CreateHeader then leaves out the
        /// matching header.
        /// </summary>
        private string sessionId = null;
        private int userId = 0;
        private int currentMasterVersion;
        /// <summary>
        /// Holds one token object per waiting or running CoRequest, in arrival order. Only the
        /// coroutine whose token is at the head may send, and it dequeues that token when it
        /// finishes.
        /// </summary>
        private Queue<object> _waitQueue;

        // エラー情報
        private ErrorRequest errorRequest = new ErrorRequest();
        private NetworkReachability internetReachability = new NetworkReachability();

        public override void Awake()
        {
            base.Awake();
            // Without this, the singleton, its queue and the stored session would be destroyed on
            // the next scene load.
            DontDestroyOnLoad(gameObject);

            // CoRequest enqueues into this queue, so a request started before Awake would fail
            // with a null reference.
            _waitQueue = new Queue<object>();
            SetDefaultRequestParameter();
        }

        /// <summary>
        /// Returns the running coroutine so a caller can yield on it. Results are read from the
        /// service object afterwards, since it carries both the input and the output.
        /// </summary>
        public static Coroutine Request(ProtocolServiceBase service)
        {
            return Request(service, TIMEOUT_SEC);
        }

        public static Coroutine Request(ProtocolServiceBase service, float timeout)
        {
            // Unity's bool conversion is false for a missing or destroyed instance. In that case
            // nothing is sent, no callback on the service runs, and null is returned.
            if (Instance)
                return Instance.StartCoroutine(Instance.CoRequest(service, timeout));
            else
                return null;
        }

        private bool IsResultOk(ProtocolResultCode code)
        {
            return ((code == ProtocolResultCode.RESULT_OK) || (code == ProtocolResultCode.RESULT_STATUS));
        }

        private IEnumerator CoRequest(ProtocolServiceBase service, float timeout)
        {
            Debug.Log("Internet Reachability : " + Application.internetReachability);

            // Plain concatenation with no separator added: the domain followed by a relative path
            // such as api/Account/.
            string url = SystemSetting.domain + service.url;
            // Set only once a token is enqueued. The offline path never enqueues, so at the end it
            // does not dequeue another coroutine's token.
            bool queued = false;

            // Offline, nothing is queued or sent. The code falls through to the error handling
            // below, which shows the Network Error dialog.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                service.resultCode = ProtocolResultCode.FailedCommunication;
                errorRequest.service = service;
            }
            else
            {
                internetReachability = Application.internetReachability;

                //通信待機キューに積んでたりしたら順番待ち
                object taskKey = new object();
                _waitQueue.Enqueue(taskKey);
                queued = true;
                // Comparing references against a fresh object identifies this call, and the loop
                // yields one frame per check. For example, with A queued before B, B spins until
                // A's final Dequeue removes A's token.
                while (_waitQueue.Peek() != taskKey)
                {
                    yield return 0;
                }
                taskKey = null;

                ProtocolRequest request = service.requestObject;
                byte[] request_msg = null;
                ObjectPacker packer = new ObjectPacker();
                bool failed = false;
                // If packing fails, the network call is skipped entirely and the error path
                // reports Request Error.
                try
                {
                    request_msg = packer.Pack(request);
                }
                catch (Exception e)
                {
                    service.resultCode = ProtocolResultCode.FailedParseRequest;
                    service.errorMessage = e.ToString();
                    failed = true;
                }

                if (!failed)
                {
                    yield return 0;

                    //SessionServiceの時にsession_id が有効になっているとサーバー側で
                    //最初のセッションIDの時と認識されずにクライアント側が詰んでしまうため
                    //セッションIDをクリアしてからリクエストする
                    if (service is SessionService || service is AccountService)
                    {
                        Debug.Log("[Protocol:Req] Reset userId & sessionId");
                        // The reset happens after the queue wait, so requests ahead in the queue
                        // have already sent with the old values. The reply to this request then
                        // stores new ones.
                        userId = 0;
                        sessionId = null;
                    }

                    Hashtable headers = CreateHeader();

                    WWW www = null;
                    try
                    {
                        // The packed bytes go through CryptUtil.CryptBytes before WWW posts them,
                        // and the reply bytes pass through the same call before unpacking.
                        byte[] bytes = CryptUtil.CryptBytes(request_msg);
                        www = new WWW(url, bytes, headers);
                        Debug.Log("[Protocol:Req] " + service.url + "\n" + service.GetType().FullName);
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e.Message, 2, 2);
                        service.resultCode = ProtocolResultCode.FailedConnection;
                        service.errorMessage = e.ToString();
                        // www is still null if the WWW constructor threw, and DisposeWWW accepts
                        // null.
                        DisposeWWW(www);
                        failed = true;
                    }

                    if (!failed)
                    {
                        float requestTime = Time.time;
                        // Polls once per frame. Example: with a timeout of 60 and a requestTime of
                        // 100, the loop keeps yielding while Time.time is below 160, then breaks
                        // with the download unfinished.
                        while (!www.isDone)
                        {
                            if ((Time.time - requestTime) < timeout)
                            {
                                yield return 0;
                            }
                            else
                            {
                                break;
                            }
                        }

                        // If the download is still unfinished after the loop, the deadline has
                        // passed, and the WWW is disposed to abandon the request.
                        if (!www.isDone)
                        {
                            service.resultCode = ProtocolResultCode.RequstTimeout;
                            service.errorMessage = "Request Timeout";
                            DisposeWWW(www);
                        }
                        else if (www.error != null)
                        {
                            service.resultCode = ProtocolResultCode.FailedCommunication;
                            service.errorMessage = www.error;
                            Debug.Log(www.error);
                            DisposeWWW(www);
                        }
                        else
                        {
                            ProtocolResponse response = null;
                            bool parsed = true;
                            try
                            {
                                byte[] bytes = www.bytes;
                                bytes = CryptUtil.CryptBytes(bytes);
                                // Unpacks into the runtime type of the service's current response
                                // object, for example AccountService.Response, so subclass fields
                                // are filled. An exception here or in the casts below becomes
                                // FailedParseResponse.
                                response = (ProtocolResponse)packer.Unpack(service.responseObject.GetType(), bytes);
                                service.resultCode = (ProtocolResultCode)response.result;
                                service.statusCode = (ProtocolStatusCode)response.status;
                                service.responseObject = response;
                                // These assignments run for every parsed reply, whatever result it
                                // carries, so a reply with a null session clears the stored one.
                                userId = response.userId;
                                sessionId = response.session;
                                currentMasterVersion = response.masterVersion;
                            }
                            catch (Exception e)
                            {
                                service.resultCode = ProtocolResultCode.FailedParseResponse;
                                service.errorMessage = e.ToString();
                                Debug.Log("[Error] " + e.Message + " : " + e.StackTrace, 2, 2);
                                Debug.LogError("[Error] " + e.Message + " : " + e.StackTrace);
                                DisposeWWW(www);
                                parsed = false;
                            }
                            if (parsed)
                            {
                                DisposeWWW(www);
                                // One frame passes after disposing, before the result is
                                // dispatched.
                                yield return 0;
                            }
                        }
                    }
                }
            }

            Debug.Log("[Protocol:Res] " + url + "\nresult=" + service.resultCode + " status=" + service.statusCode);

            // Only RESULT_OK reaches ReceiveResponse. Every other code clears the loading circle
            // and input mask, and most of them lead to a logout through the dialog; then
            // ReceiveResponseError tells the caller.
            if (service.resultCode == ProtocolResultCode.RESULT_OK)
            {
                service.ReceiveResponse();
            }
            else
            {
                LoadingCircle.Stop( true );
                // Codes not listed here show no dialog but still reach InputMask and
                // ReceiveResponseError below.
                switch (service.resultCode)
                {
                    case ProtocolResultCode.FailedParseRequest:
                        CreateCommunicationErrorDialog(ProtocolResultCode.FailedParseRequest);
                        MonoBehaviourSingleton<ErrorManager>.Instance.SendError("Request Error");
                        break;
                    case ProtocolResultCode.FailedConnection:
                        CreateCommunicationErrorDialog(ProtocolResultCode.FailedConnection);
                        MonoBehaviourSingleton<ErrorManager>.Instance.SendError("Connection Error");
                        break;
                    case ProtocolResultCode.FailedCommunication:
                        CreateCommunicationErrorDialog(ProtocolResultCode.FailedCommunication);
                        MonoBehaviourSingleton<ErrorManager>.Instance.SendError("Network Error");
                        break;
                    case ProtocolResultCode.FailedParseUniCodeResponse:
                        CreateCommunicationErrorDialog(ProtocolResultCode.FailedParseUniCodeResponse);
                        MonoBehaviourSingleton<ErrorManager>.Instance.SendError("Response Data Error");
                        break;
                    case ProtocolResultCode.FailedParseResponse:
                        CreateCommunicationErrorDialog(ProtocolResultCode.FailedParseResponse);
                        MonoBehaviourSingleton<ErrorManager>.Instance.SendError("Response Data Error");
                        break;
                    // The maintenance text is a fixed string in the client, not taken from the
                    // reply.
                    case ProtocolResultCode.RESULT_MAINTENANCE:
                        DialogBelt.Create("The Empire of Bones plans to conduct server maintenance on August 10th.\nWe expect the downtime during 1 hour starting from 10am (GMT)\n\nApologies for inconvenience and thank you so much for playing!", OnRestart);
                        break;
                    case ProtocolResultCode.RESULT_VERSION_LACK:
                        // OnStoreReStart opens the Android store URL from SystemSetting and then
                        // logs out.
                        DialogBelt.Create(MSG_Http.VersionLack, OnStoreReStart);
                        break;
                    case ProtocolResultCode.RESULT_VERSION_OVER:
                        // No dialog here. The parsed response, which includes the exam server host
                        // and port fields, goes to SceneManager.RestartByExam.
                        MonoBehaviourSingleton<SceneManager>.Instance.RestartByExam(service.responseObject);
                        break;
                    case ProtocolResultCode.RESULT_SESSION_NG:
                        CreateCommunicationErrorDialog(ProtocolResultCode.RESULT_SESSION_NG);
                        break;
                    case ProtocolResultCode.RESULT_SESSION_TIMEOUT:
                        CreateCommunicationErrorDialog(ProtocolResultCode.RESULT_SESSION_TIMEOUT);
                        break;
                    case ProtocolResultCode.RESULT_PLATFORM:
                        CreateCommunicationErrorDialog(ProtocolResultCode.RESULT_PLATFORM);
                        break;
                    case ProtocolResultCode.RESULT_BAN:
                        DialogBelt.Create("This User is Not Available", OnRestart);
                        break;
                    case ProtocolResultCode.RESULT_STATUS:
                        // The text comes from StatusMessage, keyed by statusCode, and no callback
                        // is given, so this dialog does not log out. A status code missing from
                        // that table makes the indexer throw KeyNotFoundException.
                        DialogBelt.Create(StatusMessage.statusMessage[service.statusCode]);
                        break;
                    case ProtocolResultCode.RequstTimeout:
                        CreateCommunicationErrorDialog(ProtocolResultCode.RequstTimeout);
                        break;
                }
                InputMask.enabled = false;
                service.ReceiveResponseError();
            }
            if (queued)
            {
                // The head is this coroutine's token, since the coroutine only went on once its
                // token reached the head. Removing it lets the next waiter send.
                _waitQueue.Dequeue();
            }
        }

        private void CreateCommunicationErrorDialog(ProtocolResultCode code)
        {
            // Shows the numeric value of the result code inside NGUI color markup, centered, with
            // OnRestart as the button callback.
            DialogBelt.Create("Communication Error\n[888888](code: " + (int)code + ")[-]", OnRestart, string.Empty, NGUIText.Alignment.Center);
        }

        //ダイアログの再起動ボタンに設定。
        public void OnRestart()
        {
            // Button callback for the communication error, maintenance and ban dialogs.
            MonoBehaviourSingleton<SceneManager>.Instance.Logout();
        }

        public void OnStoreReStart()
        {
            Application.OpenURL( SystemSetting.playStoreUrlAndroid );

            MonoBehaviourSingleton<SceneManager>.Instance.Logout();
        }

        /// <summary>
        /// Runs once, from Awake. Language is the integer value of the SystemLanguage enum.
        /// Platforms not listed below, including the editor, get Platform.None.
        /// </summary>
        private void SetDefaultRequestParameter()
        {
            Debug.Log("Language=" + Application.systemLanguage + "\nPlatform=" + Application.platform);
            ProtocolRequest.defaultLanguage = (int)Application.systemLanguage;

            ProtocolRequest.defaultCountry = SetCuntry();

            switch (Application.platform)
            {
                case RuntimePlatform.OSXPlayer:
                case RuntimePlatform.WindowsPlayer:
                    ProtocolRequest.defaultPlatform = ProtocolRequest.Platform.PC;
                    break;

                case RuntimePlatform.IPhonePlayer:
                    ProtocolRequest.defaultPlatform = ProtocolRequest.Platform.iPhone;
                    break;

                case RuntimePlatform.Android:
                    ProtocolRequest.defaultPlatform = ProtocolRequest.Platform.Android;
                    break;

                default:
                    ProtocolRequest.defaultPlatform = ProtocolRequest.Platform.None;
                    break;
            }
        }

        /// <summary>
        /// Built for each request from the current userId and sessionId. A header is added only
        /// when its value is set, so after the reset for SessionService or AccountService neither
        /// is sent.
        /// </summary>
        private Hashtable CreateHeader()
        {
            Hashtable headers = new Hashtable();
            headers["User-Agent"] = "ZallezoClient";
            headers["Content-Type"] = "application/octet-stream";

            if (userId != 0)
            {
                // userId
                headers["user-id"] = userId.ToString();
            }

            if (!string.IsNullOrEmpty(sessionId))
            {
                // sessionId
                headers["session-id"] = sessionId;
            }
            return headers;
        }

        private void DisposeWWW(WWW www)
        {
            if (www != null) { www.Dispose(); }
        }

        /// <summary>
        /// Android players ask the Java locale, while every other platform, including PC and the
        /// editor, uses GetiOSCountry.
        /// </summary>
        private string SetCuntry()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return GetAndroidCountry();
            }
            return GetiOSCountry();
        }

        /// <summary>
        /// Uses an Android Java class, so it only works in an Android player. SetCuntry calls it only
        /// in an Android player.
        /// </summary>
        public string GetAndroidCountry()
        {
            // Calls Locale.getDefault().getCountry(), and the using blocks release both Java
            // references once the string is read.
            using (AndroidJavaClass jc = new AndroidJavaClass("java.util.Locale"))
            {
                using (var AndroidCountry = jc.CallStatic<AndroidJavaObject>("getDefault"))
                {
                    return AndroidCountry.Call<string>("getCountry");
                }
            }
        }

        public string GetiOSCountry()
        {
            return "";
        }

    }
}
