/*
 * Checks two rules of the connection layer: CommandManager dispatch by key and object, and the
 * drop of a repeated op. The first test watches two Probe objects through three broadcasts. The
 * second logs in, counts SendMail replies through an op listener and removes that listener in
 * finally.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ALMETRA.Operations;
using com.spring.paohuzi.socket;
using ExitGames.Client.Photon;
using garnotix.units;
using Xunit;

// What the connection rests on: listeners are dispatched and removed by object, and a repeat of an
// op within 50 ms is dropped.
public class WireTests
{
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
        // A repeat of the same object and method; the assertion below expects it to be ignored.
        CommandManager.addListener("test", p, typeof(Probe).GetMethod("a"), p);
        CommandManager.addListener("test", p, typeof(Probe).GetMethod("b"), p);
        CommandManager.addListener("test", q, typeof(Probe).GetMethod("a"), q);
        CommandManager.broadcast("test", 1);
        // The broadcast reaches b before a, the reverse of registration order.
        Assert.Equal(new[] { "b1", "a1" }, p.Got);
        Assert.Equal(new[] { "a1" }, q.Got);
        CommandManager.removeListener("test", p);
        CommandManager.broadcast("test", 2);
        // Unchanged, because removing by p dropped both of its methods.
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
            // Waits 300 ms on a never-true predicate so that a late reply to the second send would
            // show.
            Flow.Until(() => false, 300);
            Assert.Equal(1, mails);
            // Sent long after 50 ms, so it must pass.
            UserClient.SendMail("three", "");
            Assert.True(Flow.Until(() => mails == 2));
        }
        finally { PhotonClient.removeOpListener(OperationCode.SendMail, mailBack); }
    }
}
