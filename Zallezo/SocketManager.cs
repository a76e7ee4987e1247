/*
 * Keeps one TCP connection to a server. Outgoing objects are packed with MessagePack, encrypted,
 * prefixed with a header and written synchronously. Incoming bytes arrive on an async read
 * callback, which joins them with bytes left over from the previous read and hands them to a
 * ParserProxy. Data, parse results, parse failures, closes and timeouts are put on a locked queue,
 * and Update drains that queue so the public events run on Unity's main thread. A TimeOutMonitor,
 * polled once a second by a coroutine, starts on each timed send and stops when a parse finishes
 * or fails.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using debugging;

namespace Zallezo
{
    /// <summary>
    /// Holds the host and port of the last connection that reached the read loop, so Reconnect can
    /// reuse them.
    /// </summary>
    internal class EPoint
    {
        public String ip;
        public int port;

        public EPoint(string ip, int port)
        {
            this.ip = ip;
            this.port = port;
        }
    }

    public class SocketManager : MonoBehaviourSingleton<SocketManager>
    {
        /// <summary>
        /// Milliseconds before a timed send is reported as timed out. With one-second polling, the
        /// report comes roughly 10 to 11 seconds after the send.
        /// </summary>
        private const int TIMEOUT = 10000;
        /// <summary>
        /// Bytes taken per async read. A larger message arrives over several DoRead calls and is
        /// stitched together through remain_data.
        /// </summary>
        private const int READ_BUFFER_SIZE = 1024;

        [SerializeField]
        private int PARSE_TYPE =5;

        private TimeOutMonitor tmonitor = new TimeOutMonitor(TIMEOUT);

        /// <summary>
        /// Kinds of event that background callbacks and the timer queue for Update to dispatch on
        /// the main thread.
        /// </summary>
        private enum CUE_NAMES
        {
            ON_DATA,
            ON_CLOSE,
            ON_PARSE_FINISH,
            ON_PARSE_FAIL,
            ON_TIME_OUT
        }

        /// <summary>
        /// Passed as the BeginRead state. Because it is a struct, the callback gets a boxed copy
        /// holding the same client and buffer references.
        /// </summary>
        private struct AsyncParam
        {
            public TcpClient client;
            public Byte[] readBuffer;
        }

        private AsyncParam param;
        private ParserProxy parser; 

        /// <summary>
        /// Created by Connect and guarded by qlock, since the read callback, the timer and the main
        /// thread all enqueue or dequeue.
        /// </summary>
        private Queue<KeyValuePair<CUE_NAMES, object>> eventCue;
        /// <summary>
        /// Bytes the parser did not consume from the last chunk. They are guarded by plock and put
        /// in front of the next chunk.
        /// </summary>
        private byte[] remain_data;

        public delegate void OnSendDelegate(int id);
        public delegate void OnCloseDelegate();
        public delegate void OnDataDelegate(byte[] b);        
        public delegate void OnParseFinishDelegate(object data);
        public delegate void OnParseFailDelegate(string message);
        public delegate void OnTimeoutDelegate();

        public event OnSendDelegate onSendHandler;
        public event OnCloseDelegate onCloseHandler;
        public event OnDataDelegate onDataHandler;
        public event OnParseFinishDelegate onParseFinishHandler;
        public event OnParseFailDelegate onParseFailHandler;
        public event OnTimeoutDelegate onTimeoutHandler;

        private EPoint _endpoint;
        private string hostname;

        /// <summary>
        /// plock serializes read processing and the leftover reset, slock serializes writes, and
        /// qlock guards the queue. All three are static, so they are shared by every instance.
        /// </summary>
        private static object plock = new object();
        private static object slock = new object();
        private static object qlock = new object();


      /// <summary>
      /// Reads false before any connection and after the client has closed.
      /// </summary>
      public bool connected{
               get{
                   return param.client != null && param.client.Connected;
               }
       } 
       /// <summary>
       /// Milliseconds recorded by the monitor's last stop, measured from a timed send to its parse
       /// result, failure or timeout.
       /// </summary>
       public long processTime{	
                   get{ return tmonitor.processingTime; }	
               }
         /// <summary>
         /// Connects synchronously through the TcpClient constructor and starts the read loop. It
         /// then records the endpoint, creates a fresh event queue and subscribes to parser events.
         /// On any exception it logs, skips the remaining steps and returns false.
         /// </summary>
         public bool Connect(String ip, int port)
        {
             Debug.Log("socket connect >>> " + ip + ":" + port, 1, 1);
            try
            {
                // The given address is used both for the TCP connection and for the stored endpoint.
                hostname = ip;
                // Drops leftover bytes so partial data from an earlier connection is not joined to
                // the new stream.
                lock (plock) { remain_data = null; }
                param.readBuffer = new Byte[READ_BUFFER_SIZE];
                param.client = new TcpClient(hostname, port);
                param.client.GetStream().BeginRead(param.readBuffer, 0, READ_BUFFER_SIZE, 
                    new AsyncCallback(DoRead), param);
              
                 _endpoint = new EPoint(hostname, port);

                eventCue = new Queue<KeyValuePair<CUE_NAMES, object>>();
                // Removing before adding keeps exactly one subscription across repeated Connect
                // calls, because delegates of the same method on the same instance compare equal.
                // These are static ParserProxy events, so they outlive the parser created on each
                // read.
                ParserProxy.onParseHandler -= new ParserProxy.OnParseDelegate(onParseFinish);
                ParserProxy.onParseHandler += new ParserProxy.OnParseDelegate(onParseFinish);

                ParserProxy.onParseFailHandler -= new ParserProxy.OnParseFailDelegate(onParseFail);
                ParserProxy.onParseFailHandler += new ParserProxy.OnParseFailDelegate(onParseFail);
            }
            catch (Exception e)
            {
                Debug.LogWarning("[Connection Error ] " + ip + ":" + port + " >>>> " + e.Message);

                return false;
            }

            return true;
        }

        public bool Reconnect()
        {
          Debug.Log(_endpoint, 1, 1);

          // Null until a Connect call has got past starting the read.
          if(_endpoint == null)
          {
              return false;
          }          

          return Connect(_endpoint.ip, _endpoint.port);
        }

         /**
         * Send Request
         * */
        public void sendRequest(CommonSocketData data)
        {
            // onSendHandler fires right away on the caller's thread, not through the queue. It
            // fires even when sendData failed, because sendData swallows its own errors.
            sendData(data.id, data.uid, data.data, data.bidirectional);
            if (onSendHandler != null)
                onSendHandler(data.id);
        }

        /// <summary>
        /// Packs, encrypts, frames and sends. Any exception from these steps, including a failed
        /// write, goes to Analytics and the error log instead of being thrown.
        /// </summary>
        public void sendData(int id, int uid, object data, bool useTimeout=true)
        {
            byte[] b = null;

            try
            {
                MsgPack.ObjectPacker packer = new MsgPack.ObjectPacker();

                b = packer.Pack(data);
                sendBytes(id, uid, CryptUtil.CryptBytes(b, ""), useTimeout);
            }
            catch (System.Exception e)
            {
                Analytics.SendMatchSearchFail (e.Message);
                Debug.LogError("[SocketManager] Request parse Error : " + e.Message);
            }
        }

        public void sendBytes(int id, int uid, byte[] data, bool useTimeout=true)
        {
            // Logs the PRTID name when id is a defined value, otherwise the raw number.
            string idName = Enum.IsDefined(typeof(PRTID), id) == true ? Enum.GetName(typeof(PRTID), id) : id.ToString();
           Debug.Log("[Send] ID:" + idName + " size:" + data.Length + " uid:" + uid, 1, 1);

            // The header is built from the payload length, id and uid, then joined in front of the
            // payload so one packet is written in one call.
            byte[] header = Header.getHeader(data.Length, id, uid);
            byte[] pkt = ByteArrayUtil.joinBytes(header, data) ;

            sendBytes(pkt, useTimeout);
        }

        /// <summary>
        /// The timer starts before the connection check and is stopped if there is no connection. A
        /// send on a dead socket therefore leaves no timer running and produces ON_CLOSE instead.
        /// </summary>
        public void sendBytes(byte[] data, bool useTimeout=true)
        {
            if(useTimeout == true)
                startTimer();
        
            if (param.client == null || param.client.Connected == false)
            {
                Debug.LogError("Socket Server not connected.");
                stopTimer();
                onConnectionClose ();
                return;
            }

            lock (slock)
            {
                // Writes synchronously on the calling thread. slock keeps two senders from
                // interleaving their bytes.
                param.client.GetStream().Write(data, 0, data.Length);
                param.client.GetStream().Flush();
            };
        }

        public void Disconnect()
        {
            // _endpoint is kept, so Reconnect still works after Disconnect. The client reference
            // also stays, so connected reads from its own state.
            if (param.client != null)
            {
                Debug.Log("socket close >>> " + _endpoint.ip + ":" + _endpoint.port, 1, 1);
                param.client.Close();
            }

            ParserProxy.onParseHandler -= new ParserProxy.OnParseDelegate(onParseFinish);
            ParserProxy.onParseFailHandler -= new ParserProxy.OnParseFailDelegate(onParseFail);
        }

        /// <summary>
        /// Runs on a background thread. Under plock it ends the read, queues the raw buffer as
        /// ON_DATA, joins the new bytes after the leftovers, parses, stores the new leftover and
        /// starts the next read. A zero-byte read means the peer closed, so it queues ON_CLOSE and
        /// does not read again.
        /// </summary>
        private void DoRead(IAsyncResult ar)
        {
            try
            {
                lock (plock)
                {
                    AsyncParam p = (AsyncParam)ar.AsyncState;

                    int bytesRead = p.client.GetStream().EndRead(ar);

                    if (bytesRead <= 0)
                    {
                        Debug.Log("[Socket Manager] Socket Closed.", 1, 1);
                        onConnectionClose();
                        return;
                    }

                    lock (qlock) eventCue.Enqueue(new KeyValuePair<CUE_NAMES, object>(CUE_NAMES.ON_DATA, p.readBuffer));
                    Debug.Log("[Socket Manager] read_size : " + bytesRead, 1, 1);

                    // Copies only the bytes received, because the 1024-byte readBuffer is reused
                    // by the next read.
                    byte[] tmpBuffer = new byte[bytesRead];
                    Buffer.BlockCopy(p.readBuffer, 0, tmpBuffer, 0, bytesRead);

                    byte[] newBuffer;
                    // For example, 300 leftover bytes plus 1024 new bytes give a 1324-byte buffer,
                    // with the leftover first so stream order is kept.
                    if (remain_data != null)
                    {
                        int newArraySize = tmpBuffer.Length + remain_data.Length;
                        newBuffer = new byte[newArraySize];

                        Buffer.BlockCopy(remain_data, 0, newBuffer, 0, remain_data.Length);
                        Buffer.BlockCopy(tmpBuffer, 0, newBuffer, remain_data.Length, tmpBuffer.Length);
                    }
                    else
                    {
                        newBuffer = tmpBuffer;
                    }

                    // Results come back through the static onParseFinish and onParseFail events.
                    // parse returns the tail it did not consume.
                    parser = new ParserProxy(PARSE_TYPE);
                    remain_data = parser.parse(newBuffer);
                    
                    // Re-arms only after parsing, so chunks are handled one at a time and in
                    // order.
                    p.client.GetStream().BeginRead(p.readBuffer, 0, READ_BUFFER_SIZE, new AsyncCallback(DoRead), p);
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (Exception e)
            {
                // Any other error is reported as a parse failure, and no further read is started.
                onParseFail(parser,e.Message);
            }
        }

        /// <summary>
        /// May run on the read thread. It stops the timer, which records processTime, and queues
        /// the result for Update.
        /// </summary>
        void onParseFinish(ParserProxy parser, object data)
        {
            Debug.Log("[Soc Manager] >>> parse finish", 1, 1);
            stopTimer();
            lock (qlock) eventCue.Enqueue(new KeyValuePair<CUE_NAMES, object>(CUE_NAMES.ON_PARSE_FINISH, data));
        }

        void onParseFail(ParserProxy parser, string message)
        {
            Debug.LogError("[Soc Manager] >>> parse fail " + message);
            stopTimer();
            lock (qlock) eventCue.Enqueue(new KeyValuePair<CUE_NAMES, object>(CUE_NAMES.ON_PARSE_FAIL, message));
        }

        /// <summary>
        /// Only queues ON_CLOSE. The client itself is not closed here.
        /// </summary>
        void onConnectionClose()
        {
            Debug.Log("[Soc Manager] >>> connection close", 1, 1);
            lock (qlock) eventCue.Enqueue(new KeyValuePair<CUE_NAMES, object>(CUE_NAMES.ON_CLOSE, null));
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            // Drains every queued event each frame. The lock is held only while dequeuing, so
            // handlers run without blocking the background callbacks.
            while (true)
            {
                KeyValuePair<CUE_NAMES, object> v;
                lock (qlock)
                {
                    if (eventCue == null || eventCue.Count == 0) break;
                    v = eventCue.Dequeue();
                }

                switch (v.Key)
                {
                    case CUE_NAMES.ON_DATA:
                        if (onDataHandler != null)
                            onDataHandler((Byte[])v.Value);
                        break;

                    case CUE_NAMES.ON_CLOSE:
                        if (onCloseHandler != null)
                            onCloseHandler();
                        break;

                    case CUE_NAMES.ON_PARSE_FINISH:
                        if (onParseFinishHandler != null)
                            onParseFinishHandler(v.Value);
                        break;

                    case CUE_NAMES.ON_PARSE_FAIL:
                        if (onParseFailHandler != null)
                            onParseFailHandler((String)v.Value);
                        break;

                    case CUE_NAMES.ON_TIME_OUT:
                        if (onTimeoutHandler != null)
                            onTimeoutHandler();
                        break;

                }
            }   /// end of while
        }

        void OnGUI()
        {
        }

        #region Timer
        /// <summary>
        /// start resets the stopwatch if it is already running, so each timed send restarts the
        /// window. Each call also starts another polling coroutine.
        /// </summary>
        private void startTimer()
        {
            tmonitor.start();
            tmonitor.onTimeoutHandler -= new TimeOutMonitor.OnTimeoutDelegate(onTimeout);
            tmonitor.onTimeoutHandler += new TimeOutMonitor.OnTimeoutDelegate(onTimeout);
            StartCoroutine(timerRoutine());
        }

        private void stopTimer()
        {
            tmonitor.stop();
            // Unsubscribing stops a late poll from raising a timeout for a request that already
            // finished.
            tmonitor.onTimeoutHandler -= new TimeOutMonitor.OnTimeoutDelegate(onTimeout);
        }

        private void onTimeout()
        {
            // Raised from the coroutine, but still queued, so it reaches subscribers through the
            // next Update.
            lock (qlock) eventCue.Enqueue(new KeyValuePair<CUE_NAMES, object>(CUE_NAMES.ON_TIME_OUT, null));
        }

        IEnumerator timerRoutine()
        {
            // Polls once a second and ends once any stop clears isRunning.
            while (tmonitor.isRunning)
            {
                tmonitor.update();

                yield return new WaitForSeconds(1);
            }
        }
        #endregion

        private void log(string message, int level)
        {
            debugging.Logger.Log(message, 1, level);
        }
    }
}
