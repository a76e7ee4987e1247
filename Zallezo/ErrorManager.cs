/*
 * Queues error messages and posts them one at a time to the manage server. Each post is a form
 * with the account id and a JSON ErrorData carrying the current subscene type and the message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

namespace Zallezo
{
	/// <summary>
	/// LitJson writes these public fields under the JSON keys scene_name and message.
	/// </summary>
	public class ErrorData
	{
		public string scene_name;
		public string message;
	}

	public class ErrorManager : MonoBehaviourSingleton<ErrorManager>
	{
		private List<string> waitMsgList = new List<string>();
		private float timer;
		private bool readyToSend = true;
		private string[] ignoreStrings = new string[]{"GUI Error","shader","GLSL"};

		public void Update()
		{
			// At most one send starts per timer period of about 0.5 s; the timer runs
			// independently of sends and re-arms readyToSend each time it passes 0.5.
			if (waitMsgList.Count > 0 && readyToSend)
			{
				readyToSend = false;

				StartCoroutine(CoSendError(waitMsgList[0]));
				waitMsgList.RemoveAt(0);
			}

			timer += Time.deltaTime;

			if (timer > 0.5f)
			{
				timer = 0;
				readyToSend = true;
			}
		}

		public void SendError(string message)
		{
			// A message containing any ignore string is dropped; the match is case-sensitive.
			if (CheckIgnore(message))
			{
				return;
			}

			// Caps the queue at 11: a message is added while the count is 10 or less, and later
			// messages are discarded until the queue drains.
			if (waitMsgList.Count <= 10)
			{
				waitMsgList.Add(message);
			}
		}


		IEnumerator CoSendError(string message)
		{
			var serverUrl = MonoBehaviourSingleton<ApplicationModel>.Instance.manageServerUrl;
			// Without a server URL the message, already removed from the queue, is dropped.
			if (serverUrl == null || serverUrl == string.Empty)
			{
				yield break;
			}

			ErrorData errorData = new ErrorData()
			{
				scene_name = MonoBehaviourSingleton<SubSceneManager>.Instance.currentSSType.ToString(),
				message = message
			};

			string error = JsonMapper.ToJson(errorData);

			WWWForm sendData = new WWWForm();
			
			sendData.AddField("acc",MonoBehaviourSingleton<ApplicationModel>.Instance.accountId);
			sendData.AddField("error",error);
			
			string url = serverUrl + "/public/index.php/error";
			WWW response = new WWW(url,sendData);

			Debug.Log("send error:" + url, 0, 1);
		}

		private bool CheckIgnore(string message)
		{
			foreach(var str in ignoreStrings)
			{
				if(message.Contains(str))
				{
					return true;
				}
			}
			return false;
		}
	}
}
