/*
 * Wraps one shared Photon TCP peer behind static methods: callers connect, then call update
 * regularly so step services the peer and, while connected, sends a Ping heartbeat every heartTime
 * ms. Outgoing requests go through send, which drops a repeat of the same operation code within 50
 * ms and packs key/value pairs into a byte-keyed dictionary. Incoming events and operation
 * responses are wrapped in pooled PhotonData objects and broadcast through CommandManager under
 * "evt" or "op" plus the numeric code, the keys addEvtListener and addOpListener register. Each
 * wrapper goes back to the pool right after the broadcast, so handlers must copy what they need. A
 * filter mode holds back chosen event codes until notifyCache replays or drops them, and status
 * changes drive reconnection up to reConnectCount retries unless disConnect cleared the reconnect
 * flag first.
 */
using ExitGames.Client.Photon;
using ALMETRA;
using ALMETRA.Operations;
using garnotix.units;
using System;
using System.Threading;
using System.Collections;
using System.Collections.Generic;

namespace com.spring.paohuzi.socket
{
    public class PhotonClient : IPhotonPeerListener
    {
        /// <summary>
        /// When true, step sends the client's own Ping heartbeat while the stage is connect.
        /// </summary>
        private static readonly bool useSelfHeart = true;

        /// <summary>
        /// Created when the type loads; every static member works through this one instance.
        /// </summary>
        private static PhotonClient instance = new PhotonClient();
        /// <summary>
        /// Raised from OnStatusChanged: doConnect on a first connect, doReConnect when a scheduled
        /// retry connects, doDisConnect on a disconnect with no retry wanted, doReDisConnect before
        /// each retry, and doReDisConnectFive once retries pass reConnectCount.
        /// </summary>
        public static Action doConnect = null;
        public static Action doDisConnect = null;
        public static Action doReDisConnect = null;
        public static Action doReConnect = null;
        public static Action doReDisConnectFive = null;
        public static bool openLog = true;
        /// <summary>
        /// With 5, the first five Disconnect statuses in a row each schedule a retry and the sixth
        /// gives up.
        /// </summary>
        public static int reConnectCount = 5;
        /// <summary>
        /// Milliseconds between heartbeats, measured against Environment.TickCount.
        /// </summary>
        public static int heartTime = 10000;
        /// <summary>
        /// Minimum gap in milliseconds between two sends of the same operation code.
        /// </summary>
        private const int Time_Offset = 50;
        /// <summary>
        /// Events held back while the filter is open, kept in arrival order for notifyCache.
        /// </summary>
        private static List<EventData> cacheList = new List<EventData>();
        private static bool isOpenFilter = false;
        /// <summary>
        /// Codes held back while the filter is open; an empty array lets every event through.
        /// </summary>
        public static byte[] filterCodes = new byte[0];

        private PhotonPeer peer;
        /// <summary>
        /// Called with the event code each time an event is held back instead of broadcast.
        /// </summary>
        private static Action<byte> filterHandler;
        /// <summary>
        /// Prefix for CommandManager keys; a response to operation code 5 is broadcast as "op5".
        /// </summary>
        private static string OP_CMD = "op";
        private static string EVT_CMD = "evt";

        private static string _host;
        private static string _appName;
        /// <summary>
        /// Heartbeats sent since the last operation response; sendHeart disconnects once it passes
        /// 3.
        /// </summary>
        private int heartBackCount = 0;
        /// <summary>
        /// Sequence number carried in each Ping under ActLength.
        /// </summary>
        private int heartIndex = 0;
        /// <summary>
        /// Tick count of the last heartbeat or operation response, the base of the heartbeat timer.
        /// </summary>
        private int time = System.Environment.TickCount;
        private State currentStage = State.disconnect;
        /// <summary>
        /// Decides whether a Disconnect status schedules a retry; starts true.
        /// </summary>
        private bool needReConnect = true;

        private bool isLoopThread = false;

        private Thread backgroundThread;
        private int reConnectNum = 0;
        /// <summary>
        /// Marks the next Connect status as a retry so doReConnect fires instead of doConnect.
        /// </summary>
        private bool isReConnect;


        private PhotonClient()
        {
            peer = new PhotonPeer(this, ConnectionProtocol.Tcp);
            // Photon counts this in milliseconds, so the peer itself waits 400 s; loss of
            // heartbeat replies is detected separately in sendHeart.
            peer.DisconnectTimeout = 400000;
        }

        public static void notifyCache(bool now = false)
        {
            // Must be cleared before the replay, or OnEvent would append the same events to
            // cacheList while the loop below reads it, growing the list without end.
            isOpenFilter = false;
            // now = true drops the held events without delivering them.
            if (!now)
            {
                for (int i = 0; i < cacheList.Count; i++)
                {
                    instance.OnEvent(cacheList[i]);
                }
            }
            cacheList.Clear();
        }

        /// <summary>
        /// 开启过滤
        /// </summary>
        public static void filterForCache()
        {
            // Starts with an empty cache so only events arriving from here on are held.
            isOpenFilter = true;
            cacheList.Clear();
        }

        /// <summary>
        /// Replaces both the handler and the code list; nothing is held until filterForCache opens
        /// the filter.
        /// </summary>
        public static void setFilterCode(Action<byte> fh, params EventCode[] codes)
        {
            PhotonClient.filterHandler = fh;
            filterCodes = new byte[codes.Length];
            for (int i = 0; i < codes.Length; i++)
            {
                filterCodes[i] = (byte)codes[i];
            }
        }

        /// <summary>
        /// 连接photon服务器
        /// </summary>
        /// <param name="host">服务器地址</param>
        /// <param name="appName">Photon的应用名称</param>
        public static PhotonClient connect(string host, string appName)
        {
            if (instance != null)
            {
                _host = host;
                _appName = appName;
                LogManager.debug(host);
                // Connect returns before the link exists; the outcome arrives later as a status in
                // OnStatusChanged while step services the peer.
                instance.peer.Connect(host, appName);
                instance.currentStage = State.reconnecting;
            }
            return instance;
        }

        /// <summary>
        /// Reuses the host and app name stored by connect; OnStatusChanged hands this method to
        /// GlobalManager.setTimeout for retries.
        /// </summary>
        public static void reConnect()
        {
            if (instance != null)
            {
                instance.peer.Connect(_host, _appName);
                instance.currentStage = State.reconnecting;
            }
        }

        /// <summary>
        /// 断开连接
        /// </summary>
        public static void disConnect()
        {
            if (instance != null)
            {
                instance.stopBackground();
                LogManager.debug("client.Disconnect");
                // Clearing isNeedConnect before Disconnect makes the resulting
                // StatusCode.Disconnect take the plain path (doDisConnect) instead of scheduling a
                // reconnect; a retry already scheduled is dropped.
                isNeedConnect = false;
                GlobalManager.removeTimeout(reConnect);
                instance.peer.Disconnect();
                instance.currentStage = State.disconnect;
            }
        }

        /// <summary>
        /// Static view of the instance flag read by OnStatusChanged when a Disconnect arrives.
        /// </summary>
        public static bool isNeedConnect
        {
            get { return instance.needReConnect; }
            set { instance.needReConnect = value; }
        }

        public static bool isConnected
        {
            // True only between a Connect status and the next disconnect or retry.
            get { return instance.currentStage == State.connect; }
        }

        /***更新客户端状态到服务器***/
        public static void update()
        {
            if (instance != null)
            {
                // Without regular calls no incoming data is processed and no heartbeat goes out.
                instance.step();
            }
        }

        public static void updateSend()
        {
        }

        public static void updateRecive()
        {
        }

        /// <summary>
        /// 开启网络接受延迟处理线程
        /// </summary>
        public static void runInBackground(bool isPause)
        {
            if (instance != null)
            {
                // true starts the background loop, false stops it and waits for it to end.
                if (isPause)
                {
                    instance.runBackground();
                }
                else
                {
                    instance.stopBackground();
                }
            }
        }

        /// <summary>
        /// 添加操作返回监听
        /// </summary>
        public static void addOpListener(OperationCode opCode, Action<int, PhotonData> listener)
        {
            // Target and Method are passed separately, so a static listener registers with a null
            // target; removal passes only the key and the target.
            object target = listener.Target;
            CommandManager.addListener(OP_CMD + ((byte)opCode), target, listener.Method, target);
        }

        public static void removeOpListener(OperationCode opCode, Action<int, PhotonData> listener)
        {
            object target = listener.Target;
            CommandManager.removeListener(OP_CMD + ((byte)opCode), target);
        }

        /// <summary>
        /// 添加指定编号的事件监听
        /// </summary>
        public static void addEvtListener(EventCode evtCode, Action<PhotonData> listener)
        {
            object target = listener.Target;
            CommandManager.addListener(EVT_CMD + ((byte)evtCode), target, listener.Method, target);
        }

        public static void removeEvtListener(EventCode evtCode, Action<PhotonData> listener)
        {
            object target = listener.Target;
            CommandManager.removeListener(EVT_CMD + ((byte)evtCode), target);
        }

        /// <summary>
        /// Last send time per operation code, read by send to throttle repeats.
        /// </summary>
        static Dictionary<OperationCode, int> timeList = new Dictionary<OperationCode, int>();
        /// <summary>
        /// 向服务端发送操作请求
        /// </summary>
        /// <param name="op"></param>
        /// <param name="data"></param>
        public static void send(OperationCode op, Dictionary<byte, object> data)
        {
            int oldTime = 0;
            int curTime = System.Environment.TickCount;
            if (timeList.ContainsKey(op))
            {
                oldTime = timeList[op];
                // With Ping last sent at tick 1000, a Ping at 1030 gives 30 < 50 and is dropped
                // with a warning; one at 1050 goes out. A dropped request is never retried.
                if (curTime - oldTime < Time_Offset)
                {
                    LogManager.warn(op.ToString() + " 因请求太频繁被丢弃"+(byte)op);
                    return;
                }
            }
            // Updated only for requests that are actually sent, so dropped ones don't extend the
            // window.
            timeList[op] = curTime;
            if (openLog && op != OperationCode.Ping)
            {
                LogManager.debug("发出操作：code=" + (byte)op, data);
            }
            // Queued as reliable; it leaves when Service or SendOutgoingCommands runs.
            instance.peer.OpCustom((byte)op, data, true);
        }

        public static void SendOutgoingCommands()
        {
            instance.peer.SendOutgoingCommands();
        }

        /// <summary>
        /// Arguments alternate key and value: send(op, ParameterCode.Sex, 1) builds {(byte)Sex: 1}.
        /// An odd count throws before anything is sent, no arguments sends an empty dictionary, and
        /// a repeated key keeps its last value.
        /// </summary>
        public static void send(OperationCode op, params object[] args)
        {
            Dictionary<byte, object> data = new Dictionary<byte, object>();
            if (args.Length % 2 != 0)
            {
                throw new Exception("操作参数个数必须为0或2的倍数");
            }
            for (int i = 0; i < args.Length; i += 2)
            {
                data[Convert.ToByte(args[i])] = args[i + 1];
            }
            send(op, data);
        }

        public void DebugReturn(DebugLevel level, string message)
        {
        }

        /// <summary>
        /// Runs inside peer.Service, on whichever thread called step.
        /// </summary>
        public void OnEvent(EventData eventData)
        {
            if (openLog)
            {
                LogManager.debug("收到事件:" + eventData.Code, eventData.Parameters);
            }
            if (isOpenFilter)
            {
                for (int i = 0; i < filterCodes.Length; i++)
                {
                    // A held event is cached and the handler told, but it is not broadcast until
                    // notifyCache replays it.
                    if (eventData.Code == filterCodes[i])
                    {
                        cacheList.Add(eventData);
                        if (filterHandler != null)
                        {
                            filterHandler(eventData.Code);
                        }
                        return;
                    }
                }
            }
            PhotonData pd = PhotonData.get(eventData.Parameters);
            CommandManager.broadcast(EVT_CMD + eventData.Code, pd);
            // The wrapper returns to the pool here, so a listener that keeps it later finds its
            // data null or replaced.
            pd.release();
        }

        /// <summary>
        /// 更新状态,接受处理网络数据
        /// </summary>
        public void step()
        {
            if (peer.PeerState != PeerStateValue.Disconnected)
            {
                // Service sends queued commands and dispatches OnEvent, OnOperationResponse and
                // OnStatusChanged on this thread; it is skipped once the peer is fully
                // disconnected.
                peer.Service();
            }
            if (useSelfHeart && currentStage == State.connect)
            {
                sendHeart();
            }
        }

        private void sendHeart()
        {
            // With heartTime 10000 the counter reads 0 to 3 on the first four intervals and Pings
            // go out; on the fifth, about 50 s with no response, it reads 4 and the peer is
            // disconnected.
            if (System.Environment.TickCount - time >= heartTime)
            {
                time = System.Environment.TickCount;
                if (heartBackCount++ > 3)
                {
                    disConnect();
                    // Set after disConnect, which clears it, so the Disconnect status that arrives
                    // later schedules a retry instead of taking the plain path.
                    isNeedConnect = true;
                    LogManager.info("心跳超时断开");
                    return;
                }
                else if (peer.PeerState == PeerStateValue.Connected)
                {
                    Dictionary<byte, object> data = new Dictionary<byte, object>();
                    data.Add((byte)ParameterCode.ActLength, heartIndex);
                    send(OperationCode.Ping, data);
                }
                else
                {
                    LogManager.fail("发送心跳:", heartIndex, "peer:", peer.PeerState.ToString());
                }
                // Advances even when no Ping could be sent, leaving a gap in the sequence.
                heartIndex++;
            }
        }

        public void OnOperationResponse(OperationResponse operationResponse)
        {
            byte opCode = operationResponse.OperationCode;
            // Any operation response, not only a Ping reply, counts as proof the link is alive.
            heartBackCount = 0;
            time = System.Environment.TickCount;
            // Responses with operation code 0 reset the heartbeat but are never broadcast.
            if (opCode != 0)
            {
                if (openLog && opCode != (byte)OperationCode.Ping)
                {
                    LogManager.debug("收到操作返回:" + opCode + "ReturnCode:" +
                    operationResponse.ReturnCode, operationResponse.Parameters, operationResponse.DebugMessage);
                }
                PhotonData pd = PhotonData.get(operationResponse.Parameters);
                // Listeners receive the server's return code and the wrapped parameters, in that
                // order.
                CommandManager.broadcast(OP_CMD + opCode, operationResponse.ReturnCode, pd);
                pd.release();
            }
        }

        public void OnStatusChanged(StatusCode statusCode)
        {
            LogManager.debug("状态返回", statusCode.ToString());
            switch (statusCode)
            {
                case StatusCode.Connect:
                    // Any successful connect restarts the retry count.
                    reConnectNum = 0;
                    if (isReConnect)
                    {
                        isReConnect = false;
                        if (openLog)
                        {
                            LogManager.debug("reconnect success......");
                        }
                        currentStage = State.connect;
                        if (doReConnect != null) { doReConnect(); }
                    }
                    else
                    {
                        if (openLog)
                        {
                            LogManager.debug("connect success......", _host);
                        }
                        currentStage = State.connect;
                        if (null != doConnect) { doConnect(); }
                    }
                    break;
                case StatusCode.Disconnect:
                    // A peer that reconnects starts its heartbeat count from zero.
                    heartBackCount = 0;
                    if (isNeedConnect)
                    {
                        reConnectNum++;
                        if (reConnectNum > reConnectCount)
                        {
                            // Reset so a later disconnect can run through the retries again; no
                            // retry is scheduled this time.
                            reConnectNum = 0;
                            if (doReDisConnectFive != null) { doReDisConnectFive(); }
                            LogManager.debug("disconnect ......");
                        }
                        else
                        {
                            if (doReDisConnect != null) { doReDisConnect(); }
                            currentStage = State.redisconnect;
                            isReConnect = true;
                            // reConnect is handed to GlobalManager.setTimeout with 5000;
                            // disConnect removes the same callback to cancel it.
                            GlobalManager.setTimeout(reConnect, 5000);
                            LogManager.debug("redisconnect ......");
                        }

                    }
                    else
                    {
                        currentStage = State.disconnect;
                        if (null != doDisConnect) { doDisConnect(); }
                    }
                    break;
                // These statuses take no action here beyond the log at the top.
                case StatusCode.SecurityExceptionOnConnect:
                case StatusCode.ExceptionOnConnect:
                case StatusCode.Exception:
                case StatusCode.SendError:
                case StatusCode.TimeoutDisconnect:
                case StatusCode.DisconnectByServer:
                case StatusCode.DisconnectByServerUserLimit:
                case StatusCode.DisconnectByServerLogic:
                    break;
                default:
                    LogManager.fail("系统错误:未知的状态码" + statusCode.ToString());
                    break;
            }
        }

        public void runBackground()
        {
            // A second call while the loop runs does nothing, so at most one thread is started.
            if (isLoopThread)
            {
                return;
            }
            isLoopThread = true;
            backgroundThread = new Thread(_runInBackground);//开启运行线程
            backgroundThread.Start();
        }

        public void stopBackground()
        {
            isLoopThread = false;
            if ((backgroundThread != null) && backgroundThread.IsAlive)
            {
                // Wakes the thread from Thread.Sleep so it sees the cleared flag without waiting
                // out the 500 ms.
                backgroundThread.Interrupt();
                // Waits for the loop to end, so it no longer sends while the caller goes on.
                backgroundThread.Join();
            }
        }

        private void _runInBackground()
        {
            while (isLoopThread)
            {
                // Reset on each pass so sendHeart never reaches its timeout disconnect from this
                // loop, while Pings still go out every heartTime.
                heartBackCount = 0;
                sendHeart();
                // Sends the queued Ping without Service, so incoming data still waits for step.
                instance.peer.SendOutgoingCommands();
                try
                {
                    Thread.Sleep(500);
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Connection stage; only connect makes isConnected true and lets step send heartbeats.
        /// </summary>
        private enum State
        {
            connect,
            connecting,
            reconnecting,
            disconnect,
            redisconnect
        }
    }

    /// <summary>
    /// Typed reader over one parameter dictionary, keyed by byte codes; instances come from and
    /// return to a pool.
    /// </summary>
    public class PhotonData
    {
        public IDictionary data;

        internal PhotonData(IDictionary data)
        {
            this.data = data;
        }

        /// <summary>
        /// Pool of released wrappers; get takes the last one added, or allocates when the pool is
        /// empty.
        /// </summary>
        static List<PhotonData> cache = new List<PhotonData>();
        public static PhotonData get(IDictionary data)
        {
            PhotonData pd = null;
            int count = cache.Count;
            if (count > 0)
            {
                pd = cache[count - 1];
                cache.RemoveAt(count - 1);
                pd.data = data;
            }
            else
            {
                pd = new PhotonData(data);
            }

            return pd;
        }

        /// <summary>
        /// Clears the data reference so a pooled wrapper holds no packet, then adds it to the pool.
        /// </summary>
        public static void release(PhotonData pd)
        {
            pd.data = null;
            cache.Add(pd);
        }

        public void release()
        {
            release(this);
        }

        public bool has(ParameterCode key)
        {
            // Casting to byte matches how send and Photon key the parameters.
            return data.Contains((byte)key);
        }

        public string getString(int key)
        {
            // When the indexer gives null for a missing key, Convert yields an empty string here
            // and 0 or false in the numeric and bool readers.
            return Convert.ToString(data[(byte)key]);
        }

        /// <summary>
        /// Takes a raw int for codes outside ParameterCode, such as GameParameterCode values.
        /// </summary>
        public int getInt(int key)
        {
            return Convert.ToInt32(data[(byte)key]);
        }

        public string getString(ParameterCode key)
        {
            return Convert.ToString(data[(byte)key]);
        }

        public long getLong(ParameterCode key)
        {
            return Convert.ToInt64(data[(byte)key]);
        }

        public int getInt(ParameterCode key)
        {
            return Convert.ToInt32(data[(byte)key]);
        }

        public byte getByte(ParameterCode key)
        {
            return Convert.ToByte(data[(byte)key]);
        }

        public double getDouble(ParameterCode key)
        {
            return Convert.ToDouble(data[(byte)key]);
        }

        public bool getBool(ParameterCode key)
        {
            return Convert.ToBoolean(data[(byte)key]);
        }

        public PhotonData getData(ParameterCode key)
        {
            // Wraps the nested dictionary in a new wrapper that is not from the pool and need not
            // be released.
            return new PhotonData((IDictionary)data[(byte)key]);
        }

        public System.Collections.Hashtable getHashtable(ParameterCode key)
        {
            // Copies the nested dictionary, so changes to the result leave the packet untouched.
            return new System.Collections.Hashtable((IDictionary)data[(byte)key]);
        }

        public byte[] getBytes(ParameterCode key)
        {
            // The as casts in these readers give null for a missing key or a value of another type
            // instead of throwing.
            return data[(byte)key] as byte[];
        }

        public int[] getInts(ParameterCode key)
        {
            return data[(byte)key] as int[];
        }

        public IList getList(ParameterCode key)
        {
            return data[(byte)key] as IList;
        }

        public ArrayList getArrayList(ParameterCode key)
        {
            return data[(byte)key] as ArrayList;
        }

        public object getObjects(ParameterCode key)
        {
            return data[(byte)key];
        }

        public T getEnum<T>(ParameterCode key)
        {
            // An unboxing cast: a value stored as byte 2 read as PokerStatus gives Disabled, but a
            // boxed value of another integer type throws.
            return (T)data[(byte)key];
        }

        /// <summary>
        /// 以table形式遍历pd数据包
        /// </summary>
        /// <param name="method"></param>
        public void forEach(Action<DictionaryEntry> method)
        {
            // A released wrapper has null data and visits nothing.
            if (data != null)
            {
                foreach (DictionaryEntry e in data)
                {
                    method(e);
                }
            }
        }
    }
}
