// Stand-in for the phone's native plug-ins (own code): messaging-app login, share and pay, Alipay, battery.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// The Java side of the plug-ins, by method name. Answers go back as UnitySendMessage does (a message to the
    /// object of that name, at the next frame); shares are printed; there is no pay service, so every payment answers unpaid (1).
    /// </summary>
    static class Phone
    {
        internal static Dictionary<string, Func<AndroidJavaObject, object[], object>> Plugins() => new Dictionary<string, Func<AndroidJavaObject, object[], object>>
        {
            // The messaging app's user (this device's) authorises the game: the code names the user, once. With
            // PHONE_CANCEL_LOGIN=1 the user cancels in the app instead, which answers -1.
            ["getWxCode"] = (o, a) => Send("(WeiXingSDk)", "getWxCodeCallBack", Environment.GetEnvironmentVariable("PHONE_CANCEL_LOGIN") == "1"
                ? "-1" : SystemInfo.deviceUniqueIdentifier + "." + Guid.NewGuid().ToString("N")),
            ["shareText"] = Share,
            ["shareUrl"] = Share,
            ["shareImg"] = (o, a) => Share(o, new[] { a[0], a[1], File.Exists((string)a[1]) ? new FileInfo((string)a[1]).Length + " bytes" : "no file" }),
            ["WxPay"] = (o, a) => Pay("weixing", a[0]),
            ["zhifubaoPay"] = (o, a) => Pay("PayZhifubao", a[0]),
            // Percent charged: the machine's battery, or 100 on mains power.
            ["getBattery"] = (o, a) =>
            {
                foreach (string d in Directory.Exists("/sys/class/power_supply") ? Directory.GetDirectories("/sys/class/power_supply", "BAT*") : new string[0])
                    return int.Parse(File.ReadAllText(d + "/capacity").Trim());
                return 100;
            },
        };

        static object Send(string to, string method, string message)
        {
            Player.messages.Add(() =>
            {
                GameObject go = GameObject.Find(to);
                if (go) go.SendMessage(method, message); else Debug.LogError("UnitySendMessage: no object " + to);
            });
            return null;
        }

        /// <summary>Prints a share: its target (first argument), then what is shared.</summary>
        static object Share(AndroidJavaObject o, object[] a)
        {
            Console.WriteLine("Shared to " + a[0] + ": " + string.Join(" | ", a[1..]));
            return null;
        }

        static object Pay(string receiver, object order)
        {
            Console.WriteLine("Pay " + order + ": unpaid");
            return Send("SplPlugins", receiver, "1");
        }
    }
}
