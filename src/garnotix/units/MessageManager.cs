/*
 * Gives the game one static entry point for string-keyed messages. Every method forwards to a
 * single EventDispatch<Message> built in the static constructor, so all callers share its listener
 * table and debug flag. Listeners take either no arguments or a Message, and can carry an optional
 * Unity object and group name. Synchronous dispatch builds the message with getMessage and hands
 * it to applyCommand at once; the Asyn forms hand it to dispatchAsyn instead. Cmd pairs a command
 * name with an action and a description.
 */
using System;
using System.Diagnostics;
using UnityEngine;

// ReSharper disable CheckNamespace
namespace garnotix.units
// ReSharper restore CheckNamespace
{
    internal class Cmd
    {
        public string cmd;
        public Action<object[]> action;
        public string desc;

        public string helpCmd
        {
            get
            {
                // Pads cmd on the right with spaces to at least 12 characters: "help" becomes
                // "help" plus eight spaces, and names of 12 or more characters come back
                // unchanged.
                var str = cmd;
                while (str.Length < 12) str += " ";
                return str;
            }
        }
    }
    /// <summary>
    /// 消息管理
    /// </summary>
    public class MessageManager
    {
        public MessageManager()
        {
        }

        private static EventDispatch<Message> instance;

        /// <summary>
        /// Runs before any static member is used, so instance is set before any forwarder runs.
        /// </summary>
        static MessageManager()
        {
            instance = new EventDispatch<Message>();
        }
//　　//======Debug set/get方法
        public static bool isDebug
        {
             get { return instance.isDebug; }
             set { instance.isDebug = value; }
        }
//　　//=======添加监听接口
        public static void addListener(string type, Action listener, UnityEngine.Object obj = null, string groupName = null)
        {
            instance.addListener(type, listener, obj, groupName);
        }
        public static void addListener(string type, Action<Message> listener, UnityEngine.Object obj = null, string groupName = null)
        {
            instance.addListener(type, listener, obj, groupName);
        }
//　　//=======查询是否有监听接口
        public static bool hasListener(string type, Action listener)
        {
            return instance.hasListener(type, listener);
        }
 
        public static bool hasListener(string type, Action<Message> listener)
        {
            return instance.hasListener(type, listener);
        }
        //=======删除监听接口
        public static void removeListener(string type, Action listener)
        {
            instance.removeListener(type, listener);
        }
 
        public static void removeListener(string type, Action<Message> listener)
        {
            instance.removeListener(type, listener);
        }
 
        public static void removeAllListener(string type)
        {
            instance.removeAllListener(type);
        }
//　　//=========添加限制执行条件的同步派发接口
        public static void dispatchWithSource(string type, object source,params object[] args)
        {
            // The source goes to getMessage with the type and args; the plain dispatch forms pass
            // null in its place.
            instance.applyCommand(instance.getMessage(type, source, args));
        }
        //原始派发
        public static void dispatch(string type, params object[] args)
        {
            instance.applyCommand(instance.getMessage(type, null,args));
        }
 
        public static void dispatch(Message msg)
        {
            instance.applyCommand(msg);
        }
        //=========添加限制执行条件的异步派发接口
        public static void dispatchAsynWithSource(string type, object source, params object[] args)
        {
            instance.dispatchAsyn(instance.getMessage(type, source, args));
        }
        public static void dispatchAsyn(string type, params object[] args)
        {
            instance.dispatchAsyn(instance.getMessage(type, null, args));
        }
 
        public static void dispatchAsyn(Message msg)
        {
            instance.dispatchAsyn(msg);
        }
 
        public static void checkAction()
        {
            instance.checkAction();
        }
 
        /// <summary>
        /// A null type is passed unchanged to the dispatcher's print.
        /// </summary>
        public static void print(string type = null)
        {
            instance.print(type);
        }
    }
}
