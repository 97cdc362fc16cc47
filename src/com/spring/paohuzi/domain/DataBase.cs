/*
 * Gives data classes a listener list: subclasses call broadcast after parsing, and each registered
 * Action runs. A delegate can be registered only once. Run-once listeners are dropped after their
 * first call. Listeners whose target is gone are dropped without being called, during broadcast or
 * clear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using garnotix.units;

/// <summary>
/// 消息发送类
/// </summary>
namespace com.spring.paohuzi.domain
{
    public class DataBase
    {
        private List<Listener> listeners = new List<Listener>();

        public DataBase()
        {

        }

        /// <summary>
        /// 侦听数据
        /// </summary>
        /// <param name="listener"></param>
        public void addListener(Action listener)
        {
            // Duplicates are found with Delegate.Equals, meaning same target and method. A repeat
            // is logged and ignored, even if it asks for the other run-once setting.
            if (indexOf(listener) != -1)
            {
                LogManager.warn(GetType().ToString() + " 重复注册listener");
                return;
            }
            Listener l = new Listener { listener = listener, runOnce = false };
            listeners.Add(l);
        }

        /// <summary>
        /// 侦听数据一次
        /// </summary>
        /// <param name="listener"></param>
        public void addListenerOnce(Action listener)
        {
            if (indexOf(listener) != -1)
            {
                LogManager.warn(GetType().ToString() + " 重复注册listener");
                return;
            }
            Listener l = new Listener { listener = listener, runOnce = true };
            listeners.Add(l);
        }

        /// <summary>
        /// 移除侦听器
        /// </summary>
        /// <param name="listener"></param>
        public void removeListener(Action listener)
        {
            // Removing a listener that was never added does nothing.
            int index = indexOf(listener);
            if (index != -1)
            {
                listeners.RemoveAt(index);
            }
        }


        public void broadcast()
        {
            // The loop runs backwards, so the most recently added listener is called first.
            for (int i = listeners.Count - 1; i >= 0; i--)
            {
                // A listener may remove itself or others while it runs.
                if (i >= listeners.Count)
                {
                    continue;
                }
                Listener l = listeners[i];
                if (l.isAction)
                {
                    l.listener();
                    if (l.runOnce)
                    {
                        // Removal is by reference because the listener just called may have
                        // changed the list, so i may no longer point at l.
                        listeners.Remove(l);
                    }
                }
                else
                {
                    // Dead listeners are removed without being called.
                    listeners.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// 清楚侦听
        /// </summary>
        public void clear()
        {
            // Only dead listeners are removed here. Live ones stay registered.
            for (int i = listeners.Count - 1; i >= 0; i--)
            {
                if(!listeners[i].isAction)
                {
                    listeners.RemoveAt(i);
                }
            }
        }

        private int indexOf(Action listener)
        {
            for (int i = 0; i < listeners.Count; i++)
            {
                if (listeners[i].listener.Equals(listener))
                {
                    return i;
                }
            }
            return -1;
        }

        private class Listener
        {
            public Action listener;
            public bool runOnce;

            public bool isAction
            {
                get
                {
                    // For Unity objects, the cast result goes through UnityEngine.Object's bool
                    // conversion, which is false once the object is destroyed. A listener on a
                    // destroyed component therefore counts as dead.
                    if (listener.Target is UnityEngine.Object)
                    {
                        return (UnityEngine.Object)listener.Target;
                    }
                    else
                    {
                        // Other targets count as live when non-null. A delegate to a static method
                        // has no target, so it counts as inactive.
                        return listener.Target != null;
                    }
                }
            }

        }
    }
}
