// Stand-in for the Photon client library's peer and its types (not the real library): a TCP connection speaking Wire.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace ExitGames.Client.Photon
{
    public enum ConnectionProtocol { Tcp }

    public enum DebugLevel { ERROR }

    public enum PeerStateValue { Disconnected, Connecting, Connected, Disconnecting }

    public enum StatusCode
    {
        Connect, Disconnect, Exception, ExceptionOnConnect, SecurityExceptionOnConnect, SendError, TimeoutDisconnect,
        DisconnectByServer, DisconnectByServerUserLimit, DisconnectByServerLogic
    }

    public interface IPhotonPeerListener
    {
        void DebugReturn(DebugLevel level, string message);
        void OnEvent(EventData eventData);
        void OnOperationResponse(OperationResponse operationResponse);
        void OnStatusChanged(StatusCode statusCode);
    }

    public class EventData
    {
        public byte Code;
        public Dictionary<byte, object> Parameters;
    }

    public class OperationResponse
    {
        public byte OperationCode;
        public short ReturnCode;
        public string DebugMessage;
        public Dictionary<byte, object> Parameters;
    }

    /// <summary>
    /// Connect runs on a background thread, which also reads frames. Everything received (and every status
    /// change) waits in a queue until Service() hands it to the listener on the calling thread.
    /// </summary>
    public class PhotonPeer
    {
        readonly IPhotonPeerListener listener;
        readonly Queue<Action> incoming = new Queue<Action>();
        readonly List<byte[]> outgoing = new List<byte[]>();
        TcpClient tcp;

        /// <summary>
        /// Stored but never read in this stub, so no TimeoutDisconnect is ever raised; in the
        /// Photon library it is the time in milliseconds without acknowledgement after which the
        /// peer reports a timeout.
        /// </summary>
        public int DisconnectTimeout { get; set; }
        public PeerStateValue PeerState { get; private set; }

        public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocolType)
        {
            // The protocol argument is ignored, so every connection is plain TCP carrying Wire
            // frames rather than Photon's own protocol.
            this.listener = listener;
        }

        public bool Connect(string serverAddress, string applicationName)
        {
            var c = new TcpClient();
            TcpClient old;
            lock (incoming)
            {
                old = tcp;
                tcp = c;
                incoming.Clear();
            }
            lock (outgoing) outgoing.Clear();
            old?.Close();
            PeerState = PeerStateValue.Connecting;
            new Thread(() => Run(c, serverAddress)) { IsBackground = true }.Start();
            return true;
        }

        void Run(TcpClient c, string address)
        {
            try
            {
                // WWW_HOSTS points a fixed host that the code names at this machine, as it does for WWW.
                Uri u = UnityEngine.WWW.Map("tcp://" + address);
                c.Connect(u.Host, u.Port);
                Post(c, () => { PeerState = PeerStateValue.Connected; listener.OnStatusChanged(StatusCode.Connect); });
            }
            catch (Exception e)
            {
                Post(c, () => listener.DebugReturn(DebugLevel.ERROR, e.Message));
                Lost(c, StatusCode.ExceptionOnConnect);
                return;
            }
            try
            {
                for (Wire.Frame next; (next = Wire.Receive(c.GetStream())) != null;)
                {
                    Wire.Frame f = next;
                    if (f.Kind == Wire.Response)
                        Post(c, () => listener.OnOperationResponse(new OperationResponse
                            { OperationCode = f.Code, ReturnCode = f.ReturnCode, DebugMessage = f.DebugMessage, Parameters = f.Parameters }));
                    else if (f.Kind == Wire.Event)
                        Post(c, () => listener.OnEvent(new EventData { Code = f.Code, Parameters = f.Parameters }));
                }
            }
            catch (Exception) { }
            Lost(c, StatusCode.DisconnectByServer);
        }

        void Post(TcpClient c, Action a)
        {
            lock (incoming) if (c == tcp) incoming.Enqueue(a);
        }

        /// <summary>The connection c is gone: report why, then Disconnect (once per connection).</summary>
        void Lost(TcpClient c, StatusCode why)
        {
            lock (incoming)
            {
                if (c != tcp) return;
                tcp = null;
                incoming.Enqueue(() => listener.OnStatusChanged(why));
                incoming.Enqueue(Closed);
            }
            c.Close();
        }

        void Closed()
        {
            PeerState = PeerStateValue.Disconnected;
            listener.OnStatusChanged(StatusCode.Disconnect);
        }

        public void Disconnect()
        {
            TcpClient c;
            lock (incoming)
            {
                c = tcp;
                if (c == null) return;
                tcp = null;
                incoming.Enqueue(Closed);
            }
            PeerState = PeerStateValue.Disconnecting;
            c.Close();
        }

        /// <summary>Queues the request (encoded now, so a value of an unsupported type throws here).</summary>
        public bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable)
        {
            // sendReliable is ignored, so every request is queued and sent in order over the one
            // TCP stream.
            var ms = new MemoryStream();
            Wire.Send(ms, new Wire.Frame { Kind = Wire.Request, Code = customOpCode, Parameters = customOpParameters });
            lock (outgoing) outgoing.Add(ms.ToArray());
            return tcp != null;
        }

        public bool SendOutgoingCommands()
        {
            TcpClient c = tcp;
            if (c == null || PeerState != PeerStateValue.Connected) return false;
            try
            {
                lock (outgoing)
                {
                    foreach (byte[] b in outgoing) c.GetStream().Write(b, 0, b.Length);
                    outgoing.Clear();
                }
            }
            catch (Exception)
            {
                Lost(c, StatusCode.SendError);
                return false;
            }
            return true;
        }

        public void Service()
        {
            SendOutgoingCommands();
            while (true)
            {
                Action a;
                lock (incoming)
                {
                    if (incoming.Count == 0) return;
                    a = incoming.Dequeue();
                }
                a();
            }
        }
    }
}
