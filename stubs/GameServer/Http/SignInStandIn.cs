// Stand-in for the SDK's sign-in service (/login, /bind, /unbind); not the real service.
// A channel account (channel id + open id) maps to a numeric game account id (ez_openid), and the
// token is an HMAC of that id with a secret made at start-up, so the game server can check it.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Security.Cryptography;
using System.Text;

public static class SignInStandIn
{
    public const string KeyIndex = "0";
    static readonly byte[] s_secret = RandomNumberGenerator.GetBytes(32);
    // channel account -> game account it is bound to
    static readonly Dictionary<string, string> s_bound = new Dictionary<string, string>();
    // token -> game account, for the bind requests that send only the token
    static readonly Dictionary<string, string> s_tokens = new Dictionary<string, string>();

    public static string TokenFor(string ezOpenId)
    {
        using (var hmac = new HMACSHA256(s_secret))
            return Convert.ToHexString(hmac.ComputeHash(Encoding.UTF8.GetBytes(ezOpenId + "|" + KeyIndex))).ToLowerInvariant();
    }

    /// <summary>For the game server: is token the one this service gave to that account?</summary>
    public static bool CheckToken(string ezOpenId, int keyIndex, string token)
    {
        return !string.IsNullOrEmpty(ezOpenId) && keyIndex.ToString() == KeyIndex && TokenFor(ezOpenId) == token;
    }

    public static string Login(NameValueCollection q)
    {
        string openId = q["openid"], channel = q["channel"];
        if (string.IsNullOrEmpty(openId) || string.IsNullOrEmpty(channel))
            return HttpStandIn.Json("result", "param error");
        string account = channel + ":" + openId;
        string ezOpenId;
        if (!s_bound.TryGetValue(account, out ezOpenId))
        {
            // A new account id from the channel account: 100000 and up, so it parses as an int.
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(account));
            ezOpenId = (100000 + BitConverter.ToUInt32(hash, 0) % 900000000u).ToString();
        }
        string token = TokenFor(ezOpenId);
        s_tokens[token] = ezOpenId;
        return HttpStandIn.Json("result", "success", "channel", channel, "openid", openId, "ez_openid", ezOpenId,
            "ez_token", token, "ts", DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString(), "key_index", KeyIndex);
    }

    public static string Bind(NameValueCollection q)
    {
        string ezOpenId, account;
        string error = Resolve(q, out ezOpenId, out account);
        if (error != null)
            return HttpStandIn.Json("result", error);
        string owner;
        if (s_bound.TryGetValue(account, out owner) && owner != ezOpenId)
            return HttpStandIn.Json("result", "account has bind");
        s_bound[account] = ezOpenId;
        return HttpStandIn.Json("result", "success");
    }

    public static string Unbind(NameValueCollection q)
    {
        string ezOpenId, account;
        string error = Resolve(q, out ezOpenId, out account);
        if (error != null)
            return HttpStandIn.Json("result", error);
        string owner;
        if (!s_bound.TryGetValue(account, out owner) || owner != ezOpenId)
            return HttpStandIn.Json("result", "account not bind");
        s_bound.Remove(account);
        return HttpStandIn.Json("result", "success");
    }

    static string Resolve(NameValueCollection q, out string ezOpenId, out string account)
    {
        account = q["channel"] + ":" + q["openid"];
        string token = q["ez_token"];
        if (token == null || !s_tokens.TryGetValue(token, out ezOpenId))
        {
            ezOpenId = null;
            return "token error";
        }
        return string.IsNullOrEmpty(q["openid"]) ? "param error" : null;
    }
}
