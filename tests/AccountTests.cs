/*
 * Tests AccountHttp's calls for registration, login, password change and reset, device binding and
 * the forum against the in-process account service at Flow.Web, and checks the code or value each
 * callback hands back. Every call goes through Ask, which builds one shared AccountHttp the first
 * time and runs client frames until the callback answers. Server state persists between calls, so
 * each test uses its own account name. The last test hands the server list to LoginPanel instead.
 */
using System;
using com.spring.paohuzi;
using UnityEngine;
using Xunit;

// The account service's calls (AccountHttp) against the account stand-in, and the server list as the login screen takes it.
public class AccountTests
{
    /// <summary>
    /// Built by the first Ask and shared by every test; RequestsThatFailStillAnswer repoints its
    /// url and restores it in a finally block.
    /// </summary>
    static AccountHttp http;

    /// <summary>Makes the call on an AccountHttp aimed at the stand-in and runs frames until its callback answers.</summary>
    static T Ask<T>(Action<AccountHttp, Action<T>> call)
    {
        // Unity's bool check on the component is false until it exists, so this runs once; reading
        // Flow.Web also starts the server on first use.
        if (!http) (http = new GameObject("accounts").AddComponent<AccountHttp>()).url = Flow.Web;
        T got = default;
        bool done = false;
        // The callback may fire only while frames run, so it sets the captured got and done for
        // the wait below to poll.
        call(http, x => { got = x; done = true; });
        // Fails the test if no answer comes within Flow.Until's default 5000 ms.
        Assert.True(Flow.Until(() => done), "no answer");
        return got;
    }

    /// <summary>0 when the account service logs the name in with the password, else its code.</summary>
    static int Login(string name, string password) => Ask<int>((h, k) => h.loginSpring(name, password, t => k(0), (c, j) => k(c)));

    [Fact]
    public void ARegisteredNameIsTakenAndLogsInWithItsPassword()
    {
        // checkAccount answers true for a free name and false once it is registered.
        Assert.True(Ask<bool>((h, k) => h.checkAccount("acc1", k)));
        Assert.NotEmpty(Ask<string>((h, k) => h.regist("acc1", "pw1", null, k)));
        Assert.False(Ask<bool>((h, k) => h.checkAccount("acc1", k)));
        // The success callback maps to 0 and the failure one to its code, so a second registration
        // of the name shows its refusal code 27.
        Assert.Equal(27, Ask<int>((h, k) => h.regist("acc1", "other", null, t => k(0), (c, j) => k(c))));
        // The refused registration left the first password in place, which the next line proves
        // through the login screen.
        Assert.Equal(29, Login("acc1", "other"));
        Flow.Login("acc1", "pw1");
    }

    [Fact]
    public void ChangedAndResetPasswordsAreTheOnesThatWork()
    {
        Ask<string>((h, k) => h.regist("acc2", "p1", "acc2@mail.example", k));
        // A wrong old password changes nothing and gives 3.
        Assert.Equal(3, Ask<int>((h, k) => h.changePassword("acc2", "bad", "p2", k)));
        Assert.Equal(0, Ask<int>((h, k) => h.changePassword("acc2", "p1", "p2", k)));
        Assert.Equal((29, 0), (Login("acc2", "p1"), Login("acc2", "p2")));

        // Resets go through a bound mail or phone, with a verification code.
        Assert.Equal(30, Ask<int>((h, k) => h.restMail("acc2", "other@mail.example", "p3", "1234", k)));
        // The bound mail with an empty verification code gives 40; with a code the reset succeeds
        // and sets p3.
        Assert.Equal(40, Ask<int>((h, k) => h.restMail("acc2", "acc2@mail.example", "p3", "", k)));
        Assert.Equal(0, Ask<int>((h, k) => h.restMail("acc2", "acc2@mail.example", "p3", "1234", k)));
        // No phone is bound yet, so the phone reset is refused with 58.
        Assert.Equal(58, Ask<int>((h, k) => h.restPhone("acc2", "13800000000", "1234", "p4", k)));
        // Binding needs the current password, which is now p3, so p2 gives 29.
        Assert.Equal(29, Ask<int>((h, k) => h.bindPhone("acc2", "p2", "13800000000", "1234", k)));
        Assert.Equal(0, Ask<int>((h, k) => h.bindPhone("acc2", "p3", "13800000000", "1234", k)));
        Assert.Equal(0, Ask<int>((h, k) => h.restPhone("acc2", "13800000000", "1234", "p4", k)));
        // The newly bound mail then takes the reset to p5.
        Assert.Equal(0, Ask<int>((h, k) => h.bindMail("acc2", "new@mail.example", "p4", "1234", k)));
        Assert.Equal(0, Ask<int>((h, k) => h.restMail("acc2", "new@mail.example", "p5", "1234", k)));
        // Each reset replaced the last password, so p4 fails and p5 logs in.
        Assert.Equal((29, 0), (Login("acc2", "p4"), Login("acc2", "p5")));
    }

    [Fact]
    public void ABoundDeviceResetsThePasswordUntilRemoved()
    {
        Ask<string>((h, k) => h.regist("acc3", "p1", null, k));
        // Binding checks the password; a wrong one gives -2.
        Assert.Equal(-2, Ask<int>((h, k) => h.bindDevice("acc3", "bad", "dev-1", k)));
        Assert.Equal(0, Ask<int>((h, k) => h.bindDevice("acc3", "p1", "dev-1", k)));
        // Only the bound device may reset, and it needs no old password.
        Assert.Equal(-11, Ask<int>((h, k) => h.restDevice("acc3", "p2", "dev-2", k)));
        Assert.Equal(0, Ask<int>((h, k) => h.restDevice("acc3", "p2", "dev-1", k)));
        // Removing a device that is not bound gives -6; removing the bound one takes the new
        // password p2.
        Assert.Equal(-6, Ask<int>((h, k) => h.removeDevice("acc3", "p2", "dev-2", k)));
        Assert.Equal(0, Ask<int>((h, k) => h.removeDevice("acc3", "p2", "dev-1", k)));
        // With no device bound the reset is refused, so the password stays p2.
        Assert.Equal(-11, Ask<int>((h, k) => h.restDevice("acc3", "p3", "dev-1", k)));
        Assert.Equal(0, Login("acc3", "p2"));
    }

    [Fact]
    public void TheForumOnItsFixedHostKeepsTheAccountsThreads()
    {
        Ask<string>((h, k) => h.regist("acc4", "p1", null, k));
        // The refused post is not stored, as the DoesNotContain check below confirms.
        Assert.Equal(29, Ask<int>((h, k) => h.sendForum("acc4", "bad", "lost", "no", k)));
        Assert.Equal(0, Ask<int>((h, k) => h.sendForum("acc4", "p1", "Hello", "first<br>post", k)));
        string mine = Ask<string>((h, k) => h.getForum("acc4", k));
        // getForum returns JSON text, so the subject is matched as a raw substring.
        Assert.Contains("\"Subject\":\"Hello\"", mine);
        Assert.DoesNotContain("lost", mine);
    }

    [Fact]
    public void RequestsThatFailStillAnswer()
    {
        // Creates the shared component with the working url, so http is not null when its url is
        // repointed next.
        Ask<bool>((h, k) => h.checkAccount("acc5", k));
        http.url = "http://127.0.0.1:1/"; // nothing listens there
        try
        {
            // On failure every callback still runs: false, code -100 and an empty list.
            Assert.False(Ask<bool>((h, k) => h.checkAccount("acc5", k)));
            Assert.Equal(-100, Ask<int>((h, k) => h.loginU8("34", "{}", t => k(0), (c, t) => k(c))));
            Assert.Empty(Ask<System.Collections.ArrayList>((h, k) => h.getServerlist(k)));
        }
        finally { http.url = Flow.Web; }
    }

    [Fact]
    public void TheServerListFillsTheLoginScreensServerField()
    {
        // Logs out only when the login screen is not already showing.
        if (Flow.Find(Flow.Panels + "LoginPanel") == null) Flow.Logout();
        var login = GameObject.Find(Flow.Panels + "LoginPanel").GetComponent<LoginPanel>();
        // Fills the server field with another address first, so the wait below passes only once
        // the list overwrote it.
        Flow.Do("type " + Flow.Panels + "LoginPanel/ipInput 10.0.0.1:1");
        login.url = Flow.Web;
        login.getServerlist(login.getServerlistBack);
        Assert.True(Flow.Until(() => Flow.Shows(Flow.Panels + "LoginPanel/ipInput", Flow.Address)), "server field not filled");
    }
}
