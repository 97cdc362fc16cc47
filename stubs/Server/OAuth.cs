// Stand-in for the messaging app's OAuth service (own code): sns/oauth2/access_token and refresh_token.
using System;
using System.Collections.Generic;

namespace Server
{
    /// <summary>
    /// A code from the phone's app ("user.nonce") is good once and gives the user's openid with an access token and a
    /// refresh token; a refresh token issued here gives a new access token. Anything else answers an errcode.
    /// </summary>
    public static class OAuth
    {
        static readonly HashSet<string> used = new HashSet<string>();
        static readonly Dictionary<string, string> refresh = new Dictionary<string, string>();

        public static string Answer(string path, Func<string, string> f)
        {
            string openId, rt;
            if (path.EndsWith("refresh_token"))
            {
                if (!refresh.TryGetValue(rt = f("refresh_token"), out openId)) return "{\"errcode\":40030,\"errmsg\":\"invalid refresh_token\"}";
            }
            else
            {
                string[] code = f("code").Split('.');
                if (code.Length != 2 || code[0] == "" || code[1] == "" || !used.Add(f("code"))) return "{\"errcode\":40029,\"errmsg\":\"invalid code\"}";
                refresh[rt = Guid.NewGuid().ToString("N")] = openId = "o" + code[0];
            }
            return "{\"access_token\":\"" + Guid.NewGuid().ToString("N") + "\",\"refresh_token\":\"" + rt + "\",\"openid\":\"" + openId + "\"}";
        }
    }
}
