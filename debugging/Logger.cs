using UnityEngine;
using System;
using System.Collections.Generic;

namespace debugging
{
    public static class Logger
    {
        public static void Log(object message, int type, int level = 1)
        {
                // Logs only if the type was pushed onto shownTypes and level meets logLevel; with
                // an empty stack nothing logs.
                if (shownTypes.Contains(type) && level >= logLevel)
                {
                    Debug.Log(message);
                }
        }
        
        /// <summary>
        /// Stack.Contains scans every entry, and pushing the same type twice is allowed.
        /// </summary>
        public static Stack<int> shownTypes = new Stack<int>();
        public static int logLevel = 0;

        /// <summary>
        /// Without a type the message always logs, as Warning and Error do.
        /// </summary>
        public static void Log(object message)
        {
                Debug.Log(message);
        }

        public static void Warning(object message)
        {
                UnityEngine.Debug.LogWarning(message);
        }

        public static void Error(object message)
        {
                Debug.LogError(message);
        }

        /// <summary>
        /// The logger's own line to the engine log, whatever shownTypes holds.
        /// </summary>
        public static class Debug
        {
                public static void Log(object message)
                {
                        UnityEngine.Debug.Log(message);
                }

                public static void LogError(object message)
                {
                        UnityEngine.Debug.LogError(message);
                }
        }
        
    }
}
