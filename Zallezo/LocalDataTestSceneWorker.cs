/*
 * Drives a debug scene that round-trips a small table of id/name records between a CSV download
 * and a binary file in the app's persistent data folder. The Download CSV button starts a
 * coroutine that fetches the CSV with a conditional request, then parses it and writes the binary
 * file. Load LocalData reads that file back into currentData, which Output CurrentData then lists.
 * Every step reports through log, which writes to the Unity console and also appends to the text
 * shown in the left-hand scroll view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

namespace Zallezo
{
	public class LocalDataTestSceneWorker : SceneWorker
	{
		/// <summary>
		/// Full path of the binary file shared by LoadLocalData and SaveFile; it is built in Start
		/// from Application.persistentDataPath.
		/// </summary>
		string localFilePath;
		public string serverFilePath = "http://dev1.assets.example/assetbundle/TestData.csv";
		/// <summary>
		/// Running count of log entries, used as the zero-padded prefix of each line in logstr.
		/// </summary>
		int index;
		string logstr = string.Empty;
		public GUIStyle scrollbar = new GUIStyle();
		/// <summary>
		/// Sent as the If-Modified-Since header; a 304 reply is reported by CoDownloadCSV instead
		/// of being parsed and saved.
		/// </summary>
		public string if_modified_since = "Tue, 03 Mar 2015 00:43:31 GMT";
		/// <summary>
		/// Set only by LoadLocalData; a finished download writes the file but does not refresh
		/// this, so Load LocalData must be pressed afterwards to see new records.
		/// </summary>
		Entity_TestData currentData;

		public Vector2 scrollPosition;

		void Awake()
		{
		}

		void Start()
		{
			localFilePath = Application.persistentDataPath + "/TestData.asset";
		}

		void OnGUI()
		{
			//––––––––––––––––––Box Top Right
			GUILayout.BeginArea(new Rect(Screen.width-210,  10, 200, 110));
			GUILayout.BeginVertical("box");
			if(GUILayout.Button("Return to Main", GUILayout.MaxWidth(200), GUILayout.Height(100)))
			{
				MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.Main);
			}
			GUILayout.EndVertical();
			GUILayout.EndArea();

			//––––––––––––––––––Box Center Right
			GUILayout.BeginArea(new Rect(Screen.width-210, 120, 200, 500));
			GUILayout.BeginVertical("box");
			if(GUILayout.Button("Load LocalData", GUILayout.MaxWidth(200), GUILayout.Height(100)))
			{
				LoadLocalData();
			}
			if(GUILayout.Button("Download CSV", GUILayout.MaxWidth(200), GUILayout.Height(100)))
			{
				DownloadCSV();
			}
			if(GUILayout.Button("Output CurrentData", GUILayout.MaxWidth(200), GUILayout.Height(100)))
			{
				OutputCurrentData();
			}
			GUILayout.EndVertical();
			GUILayout.EndArea();

			//––––––––––––––––––Box Left
			GUILayout.BeginArea(new Rect(10, 10, Screen.width-230, Screen.height-20));
			GUILayout.BeginVertical("box", GUILayout.Height(Screen.height-20));
			// The returned position is stored back so the scroll offset persists across frames;
			// log also pushes it down.
			scrollPosition = GUILayout.BeginScrollView(scrollPosition,GUILayout.Width(Screen.width-230), GUILayout.Height(Screen.height-20));
			GUILayout.Label(logstr);
			GUILayout.EndScrollView();
			GUILayout.EndVertical();
			GUILayout.EndArea();
		}

		void LoadLocalData()
		{
			MemoryStream ms = new MemoryStream();
			byte[] bytes;

			try
			{
				// Any read failure is caught and reported as missing local data, not only a
				// missing file.
				bytes = System.IO.File.ReadAllBytes(localFilePath);
			}
			catch
			{
				log("Not found localdata.");
				return;
			}

			// The reader wraps the stream before it is filled; the Seek back to 0 below is
			// required because Write leaves the position at the end, where ReadInt32 would hit end
			// of stream.
			BinaryReader reader = new BinaryReader(ms);
			ms.Write(bytes, 0, bytes.Length);
			ms.Seek(0, System.IO.SeekOrigin.Begin);
			Entity_TestData data = new Entity_TestData();
			// Layout mirrors SaveFile: an Int32 record count, then per record an Int32 id and a
			// length-prefixed string as written by BinaryWriter.Write(string).
			int count = reader.ReadInt32();
			for(int i = 0; i < count; i++)
			{
				Entity_TestData.Param p = new Entity_TestData.Param();
				p.id = reader.ReadInt32();
				p.name = reader.ReadString();
				data.param.Add(p);
			}

			log("Load localdata was completed.");
			currentData = data;
		}

		void DownloadCSV()
		{
			StartCoroutine(CoDownloadCSV());
		}

		void OutputCurrentData()
		{
			if(currentData == null)
			{
				log("CurrentData is null.");
				return;
			}

			foreach(Entity_TestData.Param p in currentData.param)
			{
				log("id:"+p.id+" name:"+p.name);
			}
		}

		/// <summary>
		/// Prefixes each entry with its index padded to three digits: 7 gets two zeros (007), 42
		/// one (042), 123 none.
		/// </summary>
		void log(string text)
		{
			Debug.Log(text);
			if(index < 10) logstr += "0";
			if(index < 100) logstr += "0";
			logstr += index.ToString()+ ":      ";
			index++;
			logstr += text+"\n";
			// Adds 100 to the vertical scroll offset so the view moves toward the newest entry.
			scrollPosition += new Vector2(0, 100);
		}

		IEnumerator CoDownloadCSV()
		{
			Hashtable headers = new Hashtable();
			headers["If-Modified-Since"] = if_modified_since;

			WWW www = new WWW(serverFilePath, null, headers);
			int progress = 0;

			log("Download was started.");

			// Polls once per frame until the request finishes.
			while(!www.isDone)
			{
	   			// Logs only after a gain of more than 20 points over the last logged value:
	   			// starting from 0, 21% is logged, then nothing until progress passes 41%.
	   			if(Mathf.CeilToInt(www.progress*100) > progress + 20)
				{
					progress = Mathf.CeilToInt(www.progress*100);
					log("progress:"+progress+"%");
				}
				Debug.Log("Downloading ---------------- ");

				yield return null;
			}

			if(!string.IsNullOrEmpty(www.error))
			{
				log(www.error);
			}
			else
			{
				// A 304 status means the server reported no change since if_modified_since, so
				// nothing is parsed or saved.
				if(www.responseHeaders.ContainsKey("STATUS") && www.responseHeaders["STATUS"] == "HTTP/1.1 304 Not Modified")
				{
					log("Not Modified.");
				}
				else
				{
					log("Download was completed.");
					SaveAssetByCSV(www.text);
				}

				// Response headers are logged in both the 304 branch and the fresh-download
				// branch.
				foreach(KeyValuePair<String, String> kv in www.responseHeaders)
				{
					log(kv.Key +" -> "+ kv.Value);
				}
			}
		}

		void SaveAssetByCSV(string text)
		{
			StringReader reader = new StringReader(text);
			int count = 0;

			Entity_TestData data = new Entity_TestData();

			// Peek returns -1 once the text is exhausted, so this reads line by line to the end.
			while (reader.Peek() > -1) {
				count++;
				string line = reader.ReadLine();
				// The first line is treated as a header row and skipped.
				if(count == 1) continue;
				string[] strarr = TextUtil.SplitForCSV(line);

				Entity_TestData.Param p = new Entity_TestData.Param();
				// Column 0 is the id and column 1 the name; GetInt turns a non-numeric id into 0.
				p.id = GetInt(strarr[0]);
				p.name = strarr[1];
				data.param.Add(p);
			}

			foreach(Entity_TestData.Param p in data.param)
			{
				log("id:"+p.id+" name:"+p.name);
			}

			SaveFile(data);
			log("Save was completed.");
		}

		/// <summary>
		/// Parses a decimal integer and returns 0 on any parse failure: "15" gives 15, while "abc"
		/// or an out-of-range value gives 0.
		/// </summary>
		int GetInt(string strval)
		{
			try{
				return int.Parse(strval);
			}
			catch{
				return 0;
			}
		}

		void SaveFile(Entity_TestData data)
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(ms);
			writer.Write(data.param.Count);
			foreach(Entity_TestData.Param p in data.param)
			{
				writer.Write(p.id);
				// Null names are written as empty strings because BinaryWriter.Write(string)
				// throws on null.
				writer.Write(p.name ?? string.Empty);
			}
			writer.Flush();
			// Replaces any previous file at localFilePath with the freshly built bytes.
			File.WriteAllBytes(localFilePath, ms.ToArray());
		}
	}
}
