// Stand-in for the Photon wire protocol (not the real one): this project's own frame format, shared by the client peer and the server stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ExitGames.Client.Photon
{
    /// <summary>
    /// A frame is an Int32 length, then kind, code, return code, debug message and the parameter table.
    /// Values carry a type tag, so the receiver gets the same CLR types that were sent.
    /// </summary>
    public static class Wire
    {
        public const byte Request = 1, Response = 2, Event = 3;

        public class Frame
        {
            public byte Kind, Code;
            public short ReturnCode;
            public string DebugMessage;
            public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();
        }

        static readonly Type[] types =
        {
            null, typeof(bool), typeof(byte), typeof(short), typeof(int), typeof(long), typeof(float), typeof(double),
            typeof(string), typeof(byte[]), typeof(int[]), typeof(string[]), typeof(object[]), typeof(Hashtable),
            typeof(Dictionary<byte, object>), typeof(Dictionary<int, int>), typeof(Dictionary<string, string>), typeof(ArrayList)
        };

        /// <summary>Writes one frame whole; safe to call from several threads on the same stream.</summary>
        public static void Send(Stream s, Frame f)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms, Encoding.UTF8);
            w.Write(0);
            w.Write(f.Kind); w.Write(f.Code); w.Write(f.ReturnCode);
            Put(w, f.DebugMessage);
            Put(w, f.Parameters ?? new Dictionary<byte, object>());
            w.Seek(0, SeekOrigin.Begin);
            w.Write((int)ms.Length - 4);
            lock (s)
            {
                s.Write(ms.GetBuffer(), 0, (int)ms.Length);
                s.Flush();
            }
        }

        /// <summary>Reads one frame; null when the stream has ended.</summary>
        public static Frame Receive(Stream s)
        {
            byte[] head = ReadFully(s, 4);
            if (head == null) return null;
            byte[] body = ReadFully(s, BitConverter.ToInt32(head, 0));
            if (body == null) return null;
            var r = new BinaryReader(new MemoryStream(body), Encoding.UTF8);
            var f = new Frame { Kind = r.ReadByte(), Code = r.ReadByte(), ReturnCode = r.ReadInt16() };
            f.DebugMessage = (string)Get(r);
            f.Parameters = (Dictionary<byte, object>)Get(r);
            return f;
        }

        static byte[] ReadFully(Stream s, int n)
        {
            byte[] b = new byte[n];
            for (int got = 0, k; got < n; got += k)
            {
                k = s.Read(b, got, n - got);
                if (k <= 0) return null;
            }
            return b;
        }

        static void Put(BinaryWriter w, object v)
        {
            int tag = v == null ? 0 : Array.IndexOf(types, v.GetType());
            if (tag < 0) throw new ArgumentException("Wire: unsupported type " + v.GetType());
            w.Write((byte)tag);
            switch (v)
            {
                case null: break;
                case bool x: w.Write(x); break;
                case byte x: w.Write(x); break;
                case short x: w.Write(x); break;
                case int x: w.Write(x); break;
                case long x: w.Write(x); break;
                case float x: w.Write(x); break;
                case double x: w.Write(x); break;
                case string x: w.Write(x); break;
                case byte[] x: w.Write(x.Length); w.Write(x); break;
                case int[] x: w.Write(x.Length); foreach (int i in x) w.Write(i); break;
                case IList x: w.Write(x.Count); foreach (object o in x) Put(w, o); break;
                case IDictionary x:
                    w.Write(x.Count);
                    foreach (DictionaryEntry e in x) { Put(w, e.Key); Put(w, e.Value); }
                    break;
            }
        }

        static object Get(BinaryReader r)
        {
            byte tag = r.ReadByte();
            if (tag >= types.Length) throw new InvalidDataException("Wire: bad type tag " + tag);
            switch (tag)
            {
                case 0: return null;
                case 1: return r.ReadBoolean();
                case 2: return r.ReadByte();
                case 3: return r.ReadInt16();
                case 4: return r.ReadInt32();
                case 5: return r.ReadInt64();
                case 6: return r.ReadSingle();
                case 7: return r.ReadDouble();
                case 8: return r.ReadString();
                case 9: return r.ReadBytes(r.ReadInt32());
                case 10:
                    int[] ints = new int[r.ReadInt32()];
                    for (int i = 0; i < ints.Length; i++) ints[i] = r.ReadInt32();
                    return ints;
            }
            int n = r.ReadInt32();
            if (tag == 11 || tag == 12)
            {
                Array a = tag == 11 ? new string[n] : new object[n];
                for (int i = 0; i < n; i++) a.SetValue(Get(r), i);
                return a;
            }
            if (tag == 17)
            {
                var list = new ArrayList(n);
                for (int i = 0; i < n; i++) list.Add(Get(r));
                return list;
            }
            var d = (IDictionary)Activator.CreateInstance(types[tag]);
            for (int i = 0; i < n; i++) d.Add(Get(r), Get(r));
            return d;
        }
    }
}
