/*
 * JSON over Json.NET. Reading is lenient: unknown fields are skipped, an empty text gives the
 * default value, and a text that cannot be read is logged and gives the default value too (the
 * socket reader skips a frame that reads as null).
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

public class JsonUtil
{
    private static readonly JsonSerializerSettings m_settings = new JsonSerializerSettings
    {
        MissingMemberHandling = MissingMemberHandling.Ignore,
    };

    public static string SerializeObject(object obj)
    {
        return JsonConvert.SerializeObject(obj, m_settings);
    }

    public static T DeserializeObject<T>(string json)
    {
        if (string.IsNullOrEmpty(json))
        {
            return default(T);
        }
        try
        {
            return JsonConvert.DeserializeObject<T>(json, m_settings);
        }
        catch (JsonException e)
        {
            Debug.LogFormat("JsonUtil: cannot read {0}: {1}", typeof(T).Name, e.Message);
            return default(T);
        }
    }

    public static T DeserializeJsonToObject<T>(string json)
    {
        return DeserializeObject<T>(json);
    }
}
