using System;
using System.Collections.Generic;

namespace garnotix.units
{
    /// <summary>
    /// String-keyed event bus. A listener takes no argument or the message, and may be bound to a
    /// Unity object; it is dropped once that object is destroyed. dispatchAsyn queues a message,
    /// and checkAction, driven by GlobalManager.update from the first queued message on, delivers
    /// the queue once per frame.
    /// </summary>
    public class EventDispatch<T> where T : Message, new()
    {
        public class MessageListener
        {
            public bool checkObject;
            public UnityEngine.Object obj;
            public Delegate listener;

            public void invoke(T msg)
            {
                if (listener is Action)
                {
                    (listener as Action).Invoke();
                }
                else
                {
                    (listener as Action<T>).Invoke(msg);
                }
            }
        }

        public class MessageListenerList
        {
            List<MessageListener> list = new List<MessageListener>();

            /// <summary>
            /// Drops the listeners whose bound object has been destroyed.
            /// </summary>
            public void check()
            {
                list.RemoveAll(l => l.checkObject && !l.obj);
            }

            public List<MessageListener> getList()
            {
                return list;
            }
        }

        Dictionary<string, MessageListenerList> dict = new Dictionary<string, MessageListenerList>();

        List<T> queue = new List<T>();

        bool driven;

        public bool isDebug { get; set; }

        public void addListener(string type, Action listener, UnityEngine.Object obj = null, string groupName = null)
        {
            add(type, listener, obj);
        }

        public void addListener(string type, Action<T> listener, UnityEngine.Object obj = null, string groupName = null)
        {
            add(type, listener, obj);
        }

        void add(string type, Delegate listener, UnityEngine.Object obj)
        {
            MessageListenerList list = getListener(type);
            if (list == null)
            {
                list = new MessageListenerList();
                dict.Add(type, list);
            }
            list.getList().Add(new MessageListener() { checkObject = obj != null, obj = obj, listener = listener });
        }

        public bool hasListener(string type, Action listener)
        {
            return indexOf(type, listener) >= 0;
        }

        public bool hasListener(string type, Action<T> listener)
        {
            return indexOf(type, listener) >= 0;
        }

        int indexOf(string type, Delegate listener)
        {
            MessageListenerList list = getListener(type);
            return list == null ? -1 : list.getList().FindIndex(l => l.listener.Equals(listener));
        }

        /// <summary>
        /// A null listener removes every listener of the type.
        /// </summary>
        public void removeListener(string type, Action listener)
        {
            remove(type, listener);
        }

        public void removeListener(string type, Action<T> listener)
        {
            remove(type, listener);
        }

        void remove(string type, Delegate listener)
        {
            int i = indexOf(type, listener);
            if (listener == null)
            {
                removeAllListener(type);
            }
            else if (i >= 0)
            {
                getListener(type).getList().RemoveAt(i);
            }
        }

        public void removeAllListener(string type)
        {
            dict.Remove(type);
        }

        internal protected MessageListenerList getListener(string type)
        {
            MessageListenerList list;
            dict.TryGetValue(type, out list);
            return list;
        }

        public T getMessage(string type, object source, object[] args)
        {
            T msg = new T();
            msg.type = type;
            msg.source = source;
            msg.args = args;
            return msg;
        }

        /// <summary>
        /// Delivers at once to the listeners of msg.type, over a copy of the list, so listeners
        /// may add or remove listeners meanwhile.
        /// </summary>
        internal virtual void applyCommand(T msg)
        {
            if (isDebug) LogManager.debug("dispatch:", msg.type, msg.args);
            MessageListenerList list = getListener(msg.type);
            if (list != null)
            {
                list.check();
                foreach (MessageListener l in list.getList().ToArray())
                {
                    l.invoke(msg);
                }
            }
        }

        public void dispatch(string type, params object[] args)
        {
            applyCommand(getMessage(type, null, args));
        }

        public void dispatchAsyn(T msg)
        {
            queue.Add(msg);
            if (!driven)
            {
                driven = true;
                GlobalManager.update.addEvent(checkAction);
            }
        }

        /// <summary>
        /// Delivers the queued messages; those queued meanwhile wait for the next call.
        /// </summary>
        public void checkAction()
        {
            T[] msgs = queue.ToArray();
            queue.Clear();
            foreach (T msg in msgs)
            {
                applyCommand(msg);
            }
        }

        public void print(string type = null)
        {
            foreach (KeyValuePair<string, MessageListenerList> e in dict)
            {
                if (type == null || type == e.Key)
                {
                    LogManager.debug(e.Key, e.Value.getList().Count);
                }
            }
        }
    }
}
