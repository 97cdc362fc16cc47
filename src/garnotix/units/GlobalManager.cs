/*
 * Static front end for one hidden GlobalObject that drives frame events and millisecond timers.
 * The static constructor runs the first time any member is used. It creates that object and marks
 * it DontDestroyOnLoad, so timers and listeners survive scene loads. Each GlobalEvent field names
 * a dispatch key that GlobalObject fires from Unity callbacks. The timer methods forward to
 * GlobalObject, where removal only flags an entry and the next Update drops it.
 */
using System;
using UnityEngine;

namespace garnotix.units
{
    public class GlobalManager
    {
        public static readonly GlobalEvent onLevelWasLoaded = new GlobalEvent()
        {
            key = "GlobalEvent.onLevelWasLoaded"
        };

        public static readonly GlobalEvent onQuit = new GlobalEvent()
        {
            key = "GlobalEvent.onQuit"
        };

        public static readonly GlobalEvent update = new GlobalEvent()
        {
            key = "GlobalEvent.update"
        };

        /// <summary>
        /// Its listeners run once at the start of the next Update and are then all removed, so a
        /// listener must be added again to run again.
        /// </summary>
        public static readonly GlobalEvent callLate = new GlobalEvent()
        {
            key = "GlobalEvent.callLate"
        };

        public static readonly GlobalEvent lateUpdate = new GlobalEvent()
        {
            key = "GlobalEvent.lateUpdate"
        };

        /// <summary>
        /// Dispatched from OnApplicationPause under the key GlobalEvent.onBackground, with the
        /// pause flag passed along.
        /// </summary>
        public static readonly GlobalEvent onApplicationPause = new GlobalEvent()
        {
            key = "GlobalEvent.onBackground"
        };

        private static GlobalObject go;

        public static readonly GameObject globalObject;

        /// <summary>
        /// Milliseconds between the last two Update calls, written by GlobalObject each frame. It
        /// stays 0 until the first Update.
        /// </summary>
        public static int deltaTime = 0;


        static GlobalManager()
        {
            if(globalObject)
            {
                return;
            }
            globalObject = new GameObject("garnotix.GlobalObject");

            go = globalObject.AddComponent<GlobalObject>();
            UnityEngine.Object.DontDestroyOnLoad(globalObject);
        }


        /// 移除全局定时
        public static void removeTimeout(Action<object[]> func)
        {
            // Type 1 marks timeouts and 2 marks intervals. Only the first matching entry not yet
            // flagged is flagged, and it is dropped during Update.
            go.removeTimeBase(func, 1);
        }

        public static void removeTimeout(Action func)
        {
            go.removeTimeBase(func, 1);
        }

        public static void removeAllTime()
        {
            // -1 matches every type, so both timeouts and intervals are flagged.
            go.removeAllTimeBase(-1);
        }

        public static void removeInterval(Action<int> func)
        {
            go.removeTimeBase(func, 2);
        }

        public static void removeInterval(Action func)
        {
            go.removeTimeBase(func, 2);
        }

        public static void removeAllInterval()
        {
            go.removeAllTimeBase(2);
        }
        public static void removeAllTimeout()
        {
            go.removeAllTimeBase(1);
        }
        /// 添加全局定时

        public static void setTimeout(Action<object[]> func, int timeout, object[] args)
        {
            // timeout is in wall-clock milliseconds. func runs once, receiving args, on the first
            // Update where the accumulated time reaches it.
            go.setTimeout(func, timeout, args);
        }


        public static void setTimeout(Action func, int timeout)
        {
            go.setTimeout(func, timeout, null);
        }

        /// count:回调次数  =0 无限循环   >0 循环指定次数
        public static void setInterval(Action<int> func, int timeout, int count = 0)
        {
            // With count 3 the callback fires three times and the entry is then dropped. An
            // Action<int> callback receives the call index, starting at 1.
            go.setInterval(func, timeout, count);
        }

        public static void setInterval(Action func, int timeout, int count = 0)
        {
            go.setInterval(func, timeout, count);
        }

    }
}
