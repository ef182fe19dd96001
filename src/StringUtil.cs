/*
 * Text helpers: localized texts and flag names from NativeCache, lengths and coin amounts for
 * display, and the two signed forms that go over the network - the HTTP form of NetworkManager.Post
 * and the hash input of a socket message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

public static class StringUtil
{
    /// <summary>
    /// Appended to the sorted values before they are hashed.
    /// </summary>
    private const string NET_KEY = "YOUR_NET_KEY";

    public static string GetI18nText(string key)
    {
        return Singleton<NativeCache>.Instance.GetI18nText(key);
    }

    /// <summary>
    /// The flag image name of a country code.
    /// </summary>
    public static string GetFlagName(string country)
    {
        return Singleton<NativeCache>.Instance.GetCountryImage(country);
    }

    /// <summary>
    /// The number of characters a reader sees (an emoji or a combined character counts once).
    /// </summary>
    public static int GetLength(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return 0;
        }
        return new StringInfo(text).LengthInTextElements;
    }

    /// <summary>
    /// A coin amount with thousands separators, e.g. 1234567 -> "1,234,567", -1500 -> "-1,500".
    /// </summary>
    public static string CoinFormatString(this int coin)
    {
        return coin.ToString("#,0", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// How full the player's level bar is, from 0 to 1.
    /// </summary>
    public static float ExpFillAmount(BriefUserInfoVo profile)
    {
        ConfigProxy proxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        return proxy.GetLeveExpRatio(profile.level, profile.exp);
    }

    /// <summary>
    /// The HTTP form of a request: the fields LoginScene.Send posts, signed the same way.
    /// </summary>
    public static Dictionary<string, string> SortePlayload(string action, string payload)
    {
        UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        string deviceId = userProxy != null && userProxy.SdkInfo != null ? userProxy.SdkInfo.deviceId : null;

        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("action", action);
        dic.Add("token", string.Empty);
        dic.Add("version", "1");
        dic.Add("store", "google_play");
        dic.Add("device_id", deviceId ?? string.Empty);
        dic.Add("payload", payload);
        dic.Add("hash", CryptUtil.md5(SortedValues(dic)));
        return dic;
    }

    /// <summary>
    /// The hash input of a socket message: its fields but the hash, signed like the HTTP form.
    /// </summary>
    public static string SortePayload(MsgReq msg)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("action", msg.action);
        dic.Add("payload", msg.payload);
        dic.Add("messageId", msg.messageId);
        dic.Add("replyMessageId", msg.replyMessageId);
        dic.Add("dateline", msg.dateline.ToString());
        return SortedValues(dic);
    }

    /// <summary>
    /// The values in key order, joined by '|', followed by the net key.
    /// </summary>
    private static string SortedValues(Dictionary<string, string> dic)
    {
        List<string> keys = new List<string>(dic.Keys);
        keys.Sort(string.CompareOrdinal);

        List<string> values = new List<string>();
        foreach (string key in keys)
        {
            values.Add(dic[key]);
        }
        return string.Join("|", values) + NET_KEY;
    }
}
