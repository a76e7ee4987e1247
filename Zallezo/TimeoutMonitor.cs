/*
 * Measures time from start to stop with a Stopwatch and reports a timeout when polled past a
 * limit. The caller must poll update, because the monitor has no thread or timer of its own. Every
 * stop records the elapsed milliseconds and resets, so isRunning becomes false.
 */
using UnityEngine;
using System.Diagnostics;

namespace Zallezo
{
    public class TimeOutMonitor
    {
        public delegate void OnTimeoutDelegate();

        public event OnTimeoutDelegate onTimeoutHandler;
        public long processingTime;
        /// <summary>
        /// The constructor overwrites this default. A value of zero or less turns off the timeout
        /// check.
        /// </summary>
        public long timeout = 5000;

        private Stopwatch sw;

        public TimeOutMonitor(long timeout)
        {
            this.timeout = timeout;
            this.sw = new Stopwatch();
        }

        public bool isRunning
        {
            get
            {
                return sw.IsRunning;
            }
        }

        public void start()
        {   
            if (sw.IsRunning)
            {
                sw.Stop();
                sw.Reset();
            }

            processingTime = 0;
            sw.Start();
        }

        public long stop()
        {
            sw.Stop();
            processingTime = sw.ElapsedMilliseconds;
            sw.Reset();
            return processingTime;
        }

        public void update()
        {
            if (timeout > 0 && sw.ElapsedMilliseconds > timeout)
            {
                Debug.Log("Timeout Milliseconds >>> " + sw.ElapsedMilliseconds, 0, 1);
                Debug.Log("Timeout Difine >>> " + timeout, 0, 1);

                // For example, with a 10000 ms timeout polled at 10400 ms elapsed, processingTime
                // becomes 10400 and the event fires once. Later polls see zero elapsed time after
                // the reset and do nothing.
                stop();
                
                // The handler is copied first, so an unsubscribe between the check and the call
                // cannot leave it null.
                var handler = onTimeoutHandler;
                if (handler != null) handler();
            }
        }
    }
}
