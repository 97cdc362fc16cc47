/*
 * A MonoBehaviour runs a per-frame loop that measures elapsed wall-clock milliseconds, fires
 * string-keyed global events through one shared EventDispatch, and ticks a list of one-shot and
 * repeating timers. GlobalEvent wraps that shared dispatcher under a fixed key and skips listeners
 * that are already added. Timers are TimeBase subclasses kept in timeList. Removal only sets
 * isRemove, and Update drops flagged entries during its backward pass before ticking the rest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace garnotix.units
{
    public class GlobalEvent
    {
        internal string key;

        public GlobalEvent()
        {
        }

        /// <summary>
        /// This field is static, so every GlobalEvent shares one dispatcher and only the key
        /// separates them.
        /// </summary>
        internal static EventDispatch<Message> dispatch = new EventDispatch<Message>();

        public void addEvent(Action evt)
        {
            if(!dispatch.hasListener(key, evt))
            {
                dispatch.addListener(key, evt, null, null);
            }
        }

        public void addEvent(Action<Message> evt)
        {
            if(!dispatch.hasListener(key, evt))
            {
                dispatch.addListener(key, evt, null);
            }
        }

        public void removeEvent(Action evt)
        {
            dispatch.removeListener(key, evt);
        }

        public void removeEvent(Action<Message> evt)
        {
            dispatch.removeListener(key, evt);
        }
        
        public void removeAllEvent()
        {
            dispatch.removeAllListener(key);
        }
    }


    class TimeBase
    {
        public object func;

        public int timeout = -1;

        public bool isRemove = false;

        public int type = -1;

        protected int time = 0;

        public TimeBase(int t)
        {
            type = t;
        }

        /// <summary>
        /// t is elapsed milliseconds. time accumulates across frames, and call runs when time
        /// reaches timeout, at most once per tick.
        /// </summary>
        internal void timeCall(int t)
        {
            if (isRemove)
            {
                return;
            }
            time += t;
            if (time >= timeout)
            {
                call();
            }
        }

        protected virtual void call()
        {

        }

    }

    class Timeout : TimeBase
    {
        public object[] args;

        public Timeout():base(1)
        {
            
        }

        protected override void call()
        {
            // The flag is set before invoking, so a callback that cancels or re-registers itself
            // cannot make this entry fire a second time.
            isRemove = true;
            if (func is Action)
            {
                (func as Action).Invoke();
            }
            else if (func is Action<object[]>)
            {
                (func as Action<object[]>).Invoke(args);
            }
        }
    }

    class Interval : TimeBase
    {
        /// 调用次数
        public int count;

        int index = 0;

        public Interval():base(2)
        {

        }

        protected override void call()
        {
            // Subtracting instead of zeroing carries the overshoot forward. With timeout 100,
            // ticks of 60 and 60 reach 120, fire, and keep 20. A single 250 ms tick fires once and
            // leaves 150, so the next tick fires again.
            time -= timeout;
            index++;
            if (func is Action)
            {
                (func as Action).Invoke();
            }
            else if (func is Action<int>)
            {
                (func as Action<int>).Invoke(index);
            }
            // A flag already set by a removal during the callback is kept. Otherwise count 0 never
            // finishes, and count 3 finishes when index reaches 3.
            if (!isRemove)
            {
                isRemove = count > 0 && index >= count;
            }
        }
    }

    class GlobalObject : MonoBehaviour
    {
        DateTime dateTime;

        EventDispatch<Message> dispatch;

        List<TimeBase> timeList = new List<TimeBase>();

        internal void setTimeout(object _func, int _timeout, object[] _args)
        {
            timeList.Add(new Timeout()
            {
                func = _func,
                timeout = _timeout,
                args = _args
            });
        }

        internal void setInterval(object _func, int _timeout, int _count = 0)
        {
            timeList.Add(new Interval()
            {
                func = _func,
                timeout = _timeout,
                count = _count
            });
        }

        internal void removeTimeBase(object func, int type)
        {
            for(int i=0,count = timeList.Count; i<count; i++)
            {
                // Delegates are equal when their target and method match. The loop stops at the
                // first match that is not already flagged.
                if(!timeList[i].isRemove && timeList[i].type == type && timeList[i].func.Equals(func))
                {
                    timeList[i].isRemove = true;
                    return;
                }
            }
        }

        internal void removeAllTimeBase(int type)
        {
            for (int i = 0, count = timeList.Count; i < count; i++)
            {
                if (type == -1 || timeList[i].type == type)
                {
                    timeList[i].isRemove = true;
                }
            }
        }


        private void Start()
        {
            // Seeds the clock so that the first Update measures from Start.
            dateTime = DateTime.Now;
            dispatch = GlobalEvent.dispatch;
        }

        private void OnLevelWasLoaded(int level)
        {
            dispatch.dispatch(GlobalManager.onLevelWasLoaded.key);
        }

        private void OnApplicationQuit()
        {
            dispatch.dispatch(GlobalManager.onQuit.key);
        }

        void Update ()
        {
            // Uses DateTime.Now, so the value follows the wall clock rather than Unity's frame
            // time. The cast truncates fractional milliseconds.
            int deltaTime = (int)(DateTime.Now - dateTime).TotalMilliseconds;
            GlobalManager.deltaTime = deltaTime;

            dateTime = DateTime.Now;

            // callLate listeners run and are cleared before the update event and the timers.
            dispatch.dispatch(GlobalManager.callLate.key);
            GlobalManager.callLate.removeAllEvent();
            dispatch.dispatch(GlobalManager.update.key);

            // The start index is fixed before the loop, so timers added by callbacks this frame
            // wait until the next Update. Entries flagged this frame stay in the list until then,
            // but timeCall ignores them.
            for (int i = timeList.Count - 1; i >= 0; i--)
            {
                TimeBase time = timeList[i];
                if (time.isRemove)
                {
                    timeList.RemoveAt(i);
                    continue;
                }
                time.timeCall(deltaTime);
            }
        }


		void OnApplicationPause(bool isPause){
			LogManager.info ("OnApplicationPause.",isPause);
			// Passes isPause along with the key to listeners of GlobalManager.onApplicationPause.
			dispatch.dispatch (GlobalManager.onApplicationPause.key,isPause);
        }
    }
}
