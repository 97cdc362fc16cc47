using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ALMETRA.Operations;
using com.spring.paohuzi.socket;
using ExitGames.Client.Photon;
using garnotix.units;
using Xunit;

// What the connection rests on: the wire keeps each CLR type the client casts to, listeners are
// dispatched and removed by object, and a repeat of an op within 50 ms is dropped.
public class WireTests
{
    public static IEnumerable<object[]> Values() => new[]
    {
        new object[] { true }, new object[] { (byte)7 }, new object[] { (short)-3 }, new object[] { 42 }, new object[] { 5L },
        new object[] { 1.5f }, new object[] { 2.25 }, new object[] { "芒果" }, new object[] { new byte[] { 2, 51 } },
        new object[] { new[] { 1, 2 } }, new object[] { new[] { "a", null } }, new object[] { new object[] { 1, "b", null } },
        new object[] { new Hashtable { { (byte)0, 1 }, { 1, new Hashtable { { "k", (byte)4 } } } } },
        new object[] { new Dictionary<byte, object> { { 45, "x" }, { 22, 0 } } }, new object[] { new Dictionary<int, int> { { 10001, -5 } } },
        new object[] { new Dictionary<string, string> { { "deviceType", "Desktop" } } }, new object[] { new ArrayList { (byte)1, "c" } },
    };

    [Theory]
    [MemberData(nameof(Values))]
    public void WireKeepsTheType(object value)
    {
        var s = new MemoryStream();
        Wire.Send(s, new Wire.Frame { Kind = Wire.Event, Code = 3, Parameters = new Dictionary<byte, object> { { 1, value } } });
        s.Position = 0;
        object back = Wire.Receive(s).Parameters[1];
        Assert.Equal(value.GetType(), back.GetType());
        Assert.Equal(value, back);
        if (value is Hashtable h) Assert.IsType<Hashtable>(((Hashtable)back)[1]);
    }

    class Probe
    {
        public readonly List<string> Got = new List<string>();
        public void a(int x) => Got.Add("a" + x);
        public void b(int x) => Got.Add("b" + x);
    }

    [Fact]
    public void CommandManagerCallsEachListenerOnceAndRemovesByObject()
    {
        var p = new Probe();
        var q = new Probe();
        CommandManager.addListener("test", p, typeof(Probe).GetMethod("a"), p);
        CommandManager.addListener("test", p, typeof(Probe).GetMethod("a"), p);
        CommandManager.addListener("test", p, typeof(Probe).GetMethod("b"), p);
        CommandManager.addListener("test", q, typeof(Probe).GetMethod("a"), q);
        CommandManager.broadcast("test", 1);
        Assert.Equal(new[] { "b1", "a1" }, p.Got);
        Assert.Equal(new[] { "a1" }, q.Got);
        CommandManager.removeListener("test", p);
        CommandManager.broadcast("test", 2);
        Assert.Equal(2, p.Got.Count);
        Assert.Equal(new[] { "a1", "a2" }, q.Got);
        CommandManager.removeListener("test", q);
        CommandManager.broadcast("test", 3);
        Assert.Equal(2, q.Got.Count);
    }

    int mails;
    void mailBack(int code, PhotonData data) => mails++;

    [Fact]
    public void RepeatedOpWithin50msIsDropped()
    {
        Flow.Login("wire50");
        PhotonClient.addOpListener(OperationCode.SendMail, mailBack);
        try
        {
            UserClient.SendMail("one", "");
            UserClient.SendMail("two", "");
            Assert.True(Flow.Until(() => mails == 1));
            Flow.Until(() => false, 300);
            Assert.Equal(1, mails);
            UserClient.SendMail("three", "");
            Assert.True(Flow.Until(() => mails == 2));
        }
        finally { PhotonClient.removeOpListener(OperationCode.SendMail, mailBack); }
    }
}
