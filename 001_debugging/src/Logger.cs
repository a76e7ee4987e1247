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
        
    }
}
