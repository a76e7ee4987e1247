/*
 * Stores data in two ways: single values through PlayerPrefs, done at once, and files under
 * Application.persistentDataPath, done on thread-pool threads. File workers run one at a time
 * under the static dataLock and report back by queuing events. Update on the main thread drains
 * that queue and raises the public events, so handlers run on the main thread. Events carry no
 * file name, so a caller with several operations in flight must match results by queue order. A
 * failed operation queues ON_ERROR followed by its usual finished event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using debugging;
public class LocalDataManager : Singleton<LocalDataManager> {
	public delegate void readFinishDelegate(byte[] data);
	public delegate void writeFinishDelegate();
	public delegate void errorDelegate(string message);
	public event  readFinishDelegate readFinishHandler;
	public event  writeFinishDelegate writeFinishHandler;
	public event  errorDelegate errorHandler;
	/// <summary>
	/// Chunk size in bytes passed to ByteArrayUtil.CopyStream for every file copy.
	/// </summary>
	const int BUFFER_SIZE = 256;
	/// <summary>
	/// Static, so every file read and write runs one at a time, and a read never overlaps a write
	/// of the same file.
	/// </summary>
	static object dataLock = new object();
	/// <summary>
	/// Filled by pool threads and drained in Update under a lock on the queue; events fire in the order they
	/// were queued.
	/// </summary>
	Queue<KeyValuePair<CUE_NAMES, object>>eventCue = new Queue<KeyValuePair<CUE_NAMES, object>>(); 
	enum CUE_NAMES{
		ON_WRITTEN,
		ON_READ,
		ON_ERROR
	}
	/// <summary>
	/// Only string, int and float are stored, tested in that order; any other type is skipped, but
	/// PlayerPrefs.Save still runs.
	/// </summary>
	public void saveValue(string key, object val){
		if (val is string)
			PlayerPrefs.SetString(key, (string)val);
		else if (val is int)
			PlayerPrefs.SetInt(key, (int)val);
		else if (val is float)
			PlayerPrefs.SetFloat(key, (float)val);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Missing keys give PlayerPrefs' defaults (0, 0f or an empty string); any type other than int,
	/// float or string returns null.
	/// </summary>
	public object getValue (string key, System.Type t){
		if (t == typeof(int))
			return PlayerPrefs.GetInt(key);
		else if (t == typeof(float))
			return PlayerPrefs.GetFloat(key);
		else if (t == typeof(string))
			return PlayerPrefs.GetString(key);
		return null;
	}
  /// <summary>
  /// Stored as a PlayerPrefs string, so getData must be used to turn it back into an object.
  /// </summary>
  public void saveData(string key, object val){
    string json = ByteArrayUtil.ObjectToString(val);
    
    PlayerPrefs.SetString(key, json);
    PlayerPrefs.Save();
  }

  public object getData(string key){
    string json = PlayerPrefs.GetString(key);
    
    return ByteArrayUtil.StringToObject(json);
  }
  public bool hasKey(string key){
  	return PlayerPrefs.HasKey(key);
  }
  public void deleteKey(string key){
  	PlayerPrefs.DeleteKey(key);
  }
	public void writeToText(string name, string text){
		// The name is appended after a "/", so a name with a subfolder needs that folder to exist,
		// or the worker throws and reports ON_ERROR.
		string filePath = string.Format("{0}/{1}", Application.persistentDataPath, name);
		// Encoding.Unicode is UTF-16 little-endian, and GetBytes adds no byte order mark;
		// readFromText hands back raw bytes, so callers must decode with Encoding.Unicode.
		byte[] data = Encoding.Unicode.GetBytes(text);
		ThreadPool.QueueUserWorkItem(new WaitCallback(writeFileAsyncWorker),new WriteDataParam(filePath, data));
	}
	
	/// <summary>
	/// Uses the same worker as readData; only the caller's decoding of the bytes differs.
	/// </summary>
	public void readFromText(string name){
		string filePath = string.Format("{0}/{1}", Application.persistentDataPath, name);
		ThreadPool.QueueUserWorkItem(new WaitCallback(readFileAsyncWorker),filePath);
	}

	public void writeData(string name, object val){
		string filePath = string.Format("{0}/{1}", Application.persistentDataPath, name);
		byte[] data = ByteArrayUtil.ObjectToByteArray(val);
		ThreadPool.QueueUserWorkItem(new WaitCallback(writeFileAsyncWorker),new WriteDataParam(filePath, data));
	}
	
	public void readData(string name){
		string filePath = string.Format("{0}/{1}", Application.persistentDataPath, name);
		ThreadPool.QueueUserWorkItem(new WaitCallback(readFileAsyncWorker),filePath);
	}

	/// <summary>
	/// Runs at once without dataLock, so it can report a file that a queued write is still
	/// creating.
	/// </summary>
	public bool hasData(string name){
		string filePath = string.Format("{0}/{1}", Application.persistentDataPath, name);
		return File.Exists(filePath);
	}

	public void deleteData(string name){
		string filePath = string.Format("{0}/{1}", Application.persistentDataPath, name);
		// Runs at once on the calling thread, without dataLock; File.Delete does nothing when the
		// file does not exist.
		File.Delete(filePath);
	}

	void writeFileAsyncWorker (object stateInfo)
	{
		
		string _name = ((WriteDataParam)stateInfo).name;
		byte[] buffer = ((WriteDataParam)stateInfo).buffer;
		try
		{
			lock (dataLock) {
				MemoryStream memoryStream = new MemoryStream(buffer);
				// FileMode.Create truncates an existing file, so each write fully replaces the
				// previous contents.
				FileStream fileStream = new FileStream(_name, FileMode.Create, FileAccess.Write, FileShare.None);
				ByteArrayUtil.CopyStream(memoryStream, fileStream, BUFFER_SIZE);
				memoryStream.Close();
				fileStream.Close();
			}
		}
		catch (System.Exception e){
			string errorMsg = e.Message + " : " + e.StackTrace;
			Logger.Error(errorMsg);
			lock (eventCue) eventCue.Enqueue(new KeyValuePair<CUE_NAMES, object>(CUE_NAMES.ON_ERROR, errorMsg));
		}
		finally{
			// Queued even after an exception, so writeFinishHandler also fires for failed writes,
			// right after errorHandler.
			lock (eventCue) eventCue.Enqueue(new KeyValuePair<CUE_NAMES, object>(CUE_NAMES.ON_WRITTEN, null));
		}
	}
	
	void readFileAsyncWorker (object stateInfo)
	{
		string filePath = (string)stateInfo;
		byte[] data = null;
		try{
			lock(dataLock){
				// A missing file throws FileNotFoundException here, which ends in the general
				// catch below.
				FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.None);
				MemoryStream memoryStream = new MemoryStream();
				ByteArrayUtil.CopyStream(fileStream, memoryStream, BUFFER_SIZE);
				data = memoryStream.ToArray();
				fileStream.Close();
				memoryStream.Close();
			}
		}
		catch(System.NullReferenceException e){
			string errorMsg = e.GetType().FullName + " " + e.Message + " : " + e.StackTrace;
			Logger.Error(errorMsg);
			lock (eventCue) eventCue.Enqueue(new KeyValuePair<CUE_NAMES, object>(CUE_NAMES.ON_ERROR, errorMsg));
		}
		catch (System.Exception e){
			string errorMsg = e.GetType().FullName + " " + e.Message + " : " + e.StackTrace;
			Logger.Error(errorMsg);
			lock (eventCue) eventCue.Enqueue(new KeyValuePair<CUE_NAMES, object>(CUE_NAMES.ON_ERROR, errorMsg));
		}
		finally{
			// Always queued; data stays null on failure, so readFinishHandler receives null after
			// errorHandler has run.
			lock (eventCue) eventCue.Enqueue(new KeyValuePair<CUE_NAMES, object>(CUE_NAMES.ON_READ, data));
		}
	
	}

	/// <summary>
	/// Each event is dequeued under the lock and raised outside it, so a worker enqueueing never
	/// waits on a handler. The loop runs until the queue is empty, so every event queued so far is
	/// delivered in this frame, and the loop exits through the break.
	/// </summary>
	void Update(){
		while(eventCue != null){
			KeyValuePair<CUE_NAMES, object> eventObj;
			lock(eventCue){
				if(eventCue.Count == 0)
					break;
				eventObj = eventCue.Dequeue();
			}
			switch((CUE_NAMES)eventObj.Key){
			case CUE_NAMES.ON_READ:
				if(readFinishHandler != null)
					readFinishHandler((byte[])eventObj.Value);
				break;
			case CUE_NAMES.ON_WRITTEN:
				if(writeFinishHandler != null)
					writeFinishHandler();
				break;
			case CUE_NAMES.ON_ERROR:
				if(errorHandler != null)
					errorHandler(eventObj.Value.ToString());
				break;
			}
		}
	}	
}

/// <summary>
/// Bundles the path and bytes because a WaitCallback receives a single object.
/// </summary>
internal class WriteDataParam{
	
	public string name;
	public byte[] buffer;

	public WriteDataParam(string name, byte[] buffer){
		this.name = name;
		this.buffer = buffer;
	}
}
