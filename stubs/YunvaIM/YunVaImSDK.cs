// Stand-in for the YunVa voice SDK's native part (not the real SDK): no microphone here, so clips are blank files shared through a folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using UnityEngine;

namespace YunvaIM
{
    /// <summary>Message ids of the SDK's answers and notices (own values).</summary>
    public static class ProtocolEnum
    {
        public const uint IM_THIRD_LOGIN_RESP = 1, IM_RECORD_STOP_RESP = 2, IM_SPEECH_STOP_RESP = 3, IM_RECORD_FINISHPLAY_RESP = 4,
            IM_NET_STATE_NOTIFY = 5, IM_RECORD_VOLUME_NOTIFY = 6, IM_RECONNECTION_NOTIFY = 7, IM_UPLOAD_FILE_RESP = 8,
            IM_DOWNLOAD_FILE_RESP = 9, IM_PLAY_PERCENT_NOTIFY = 10, IM_GET_THIRD_BIND_INFO_RESP = 11, IM_CHANNEL_LOGIN_RESP = 12;
    }

    public class InvokeEventClass
    {
        public uint eventType;
        public object dataObj;
        public InvokeEventClass(uint eventType, object dataObj) { this.eventType = eventType; this.dataObj = dataObj; }
    }

    public static class YunvaLogPrint
    {
        public static void YvDebugLog(string funcName, string message) { Debug.Log("[YunVa] " + funcName + ": " + message); }
    }

    /// <summary>Listeners by message id, called when YunVaImSDK hands out a queued message.</summary>
    public static class EventListenerManager
    {
        static readonly Dictionary<uint, Callback<object>> listeners = new Dictionary<uint, Callback<object>>();

        public static void AddListener(uint protocolEnum, Callback<object> handler)
        {
            listeners.TryGetValue(protocolEnum, out Callback<object> h);
            listeners[protocolEnum] = h + handler;
        }

        internal static void Invoke(uint protocolEnum, object data)
        {
            if (listeners.TryGetValue(protocolEnum, out Callback<object> h) && h != null) h(data);
        }
    }

    /// <summary>
    /// The native parser: a parser handle holds one message's fields, field cmdId at position cmdId-1.
    /// Messages read it in their constructors and queue themselves on eventQueue.
    /// </summary>
    public static class YunVaImInterface
    {
        public static Queue<InvokeEventClass> eventQueue = new Queue<InvokeEventClass>();
        static readonly Dictionary<uint, object[]> parsers = new Dictionary<uint, object[]>();
        static uint lastParser;

        /// <summary>Builds message cmdId from its fields through YunvaMsgBase.GetMsg, which queues it.</summary>
        internal static void Answer(uint cmdId, params object[] fields)
        {
            uint p = ++lastParser;
            parsers[p] = fields;
            try { YunvaMsgBase.GetMsg(cmdId, p); }
            finally { parsers.Remove(p); }
        }

        static object field(uint parser, byte cmdId)
        {
            object[] f = parsers[parser];
            return cmdId >= 1 && cmdId <= f.Length ? f[cmdId - 1] : null;
        }

        public static int parser_get_int32(uint parser, byte cmdId, int index) { return Convert.ToInt32(field(parser, cmdId)); }
        public static int parser_get_integer(uint parser, byte cmdId, int index) { return Convert.ToInt32(field(parser, cmdId)); }
        public static uint parser_get_uint32(uint parser, byte cmdId, int index) { return Convert.ToUInt32(field(parser, cmdId)); }

        /// <summary>A copy of the string field (IntPtr.Zero when absent), freed by IntPtrToString.</summary>
        public static IntPtr parser_get_string(uint parser, byte cmdId, int index)
        {
            string s = field(parser, cmdId) as string;
            return s == null ? IntPtr.Zero : Marshal.StringToCoTaskMemUTF8(s);
        }

        /// <summary>Reads and frees the copy whatever isFree says, as each copy is made for one read.</summary>
        public static string IntPtrToString(IntPtr ptr, bool isFree)
        {
            string s = Marshal.PtrToStringUTF8(ptr);
            Marshal.FreeCoTaskMem(ptr);
            return s;
        }
    }

    /// <summary>A MonoBehaviour made on first use, on its own object that survives scene loads.</summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>, new()
    {
        static T _instance;

        public static T instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<T>();
                }
                return _instance;
            }
        }
    }

    /// <summary>
    /// Requests answer by queuing a message; Update hands queued messages to the request's callback
    /// (first waiting one of that id) and to EventListenerManager, so answers come on the next frame.
    /// Uploads copy the clip into YUNVA_STORE (default the system temp folder) and answer its file URL.
    /// </summary>
    public class YunVaImSDK : MonoSingleton<YunVaImSDK>
    {
        static readonly byte[] blankClip = { 0x23, 0x21, 0x41, 0x4D, 0x52, 0x0A }; // "#!AMR\n": a clip with no frames
        readonly Dictionary<uint, Queue<Action<object>>> waiting = new Dictionary<uint, Queue<Action<object>>>();
        string recordPath, recordExt;
        DateTime recordStart;

        public int YunVa_Init(uint context, uint appid, string path, bool isTest) { return 0; }

        public void RecordStartRequest(string filePath, string ext = "")
        {
            recordPath = filePath;
            recordExt = ext;
            recordStart = DateTime.Now;
            YunVaImInterface.Answer(ProtocolEnum.IM_RECORD_VOLUME_NOTIFY, 0);
        }

        /// <summary>Writes the blank clip at the path given to RecordStartRequest; answers time (ms), path, ext, msg.</summary>
        public void RecordStopRequest(Action<ImRecordStopResp> Response)
        {
            wait(ProtocolEnum.IM_RECORD_STOP_RESP, Response);
            string path = recordPath, msg = "ok";
            recordPath = null;
            try
            {
                if (path == null) throw new InvalidOperationException("not recording");
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                File.WriteAllBytes(path, blankClip);
            }
            catch (Exception e) { path = null; msg = e.Message; }
            YunVaImInterface.Answer(ProtocolEnum.IM_RECORD_STOP_RESP, (uint)(DateTime.Now - recordStart).TotalMilliseconds, path, recordExt, msg);
        }

        /// <summary>Answers result (0 ok, -1 failed), msg, fileId and the copy's file URL.</summary>
        public void UploadFileRequest(string filePath, string fileId, Action<ImUploadFileResp> Response)
        {
            wait(ProtocolEnum.IM_UPLOAD_FILE_RESP, Response);
            try
            {
                string store = Environment.GetEnvironmentVariable("YUNVA_STORE");
                if (string.IsNullOrEmpty(store)) store = Path.GetTempPath();
                Directory.CreateDirectory(store);
                string dest = Path.Combine(Path.GetFullPath(store), Guid.NewGuid().ToString("N") + Path.GetExtension(filePath));
                File.Copy(filePath, dest);
                YunVaImInterface.Answer(ProtocolEnum.IM_UPLOAD_FILE_RESP, 0, "ok", fileId, new Uri(dest).AbsoluteUri);
            }
            catch (Exception e) { YunVaImInterface.Answer(ProtocolEnum.IM_UPLOAD_FILE_RESP, -1, e.Message, fileId, null); }
        }

        /// <summary>Copies the clip at a file URL to filePath; answers result, msg, ext (the fileid).</summary>
        public void DownLoadFileRequest(string url, string filePath, string fileid, Action<ImDownLoadFileResp> Response)
        {
            wait(ProtocolEnum.IM_DOWNLOAD_FILE_RESP, Response);
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
                File.Copy(new Uri(url).LocalPath, filePath, true);
                YunVaImInterface.Answer(ProtocolEnum.IM_DOWNLOAD_FILE_RESP, 0, "ok", fileid);
            }
            catch (Exception e) { YunVaImInterface.Answer(ProtocolEnum.IM_DOWNLOAD_FILE_RESP, -1, e.Message, fileid); }
        }

        /// <summary>Nothing to hear: reports the clip finished (result 0) or missing (result 1).</summary>
        public int RecordStartPlayRequest(string filePath, string url, string ext, Action<ImRecordFinishPlayResp> Response)
        {
            wait(ProtocolEnum.IM_RECORD_FINISHPLAY_RESP, Response);
            bool found = File.Exists(filePath);
            YunVaImInterface.Answer(ProtocolEnum.IM_RECORD_FINISHPLAY_RESP, found ? 0u : 1u, found ? "finished" : "no such clip", ext);
            return 0;
        }

        /// <summary>Playing ends at once here, so there is nothing to stop.</summary>
        public void RecordStopPlayRequest() { }

        void wait<R>(uint id, Action<R> response)
        {
            if (response == null) return;
            if (!waiting.TryGetValue(id, out Queue<Action<object>> q)) waiting[id] = q = new Queue<Action<object>>();
            q.Enqueue(o => response((R)o));
        }

        void Update()
        {
            for (int n = YunVaImInterface.eventQueue.Count; n > 0; n--)
            {
                InvokeEventClass ev = YunVaImInterface.eventQueue.Dequeue();
                if (waiting.TryGetValue(ev.eventType, out Queue<Action<object>> q) && q.Count > 0) q.Dequeue()(ev.dataObj);
                EventListenerManager.Invoke(ev.eventType, ev.dataObj);
            }
        }
    }
}
