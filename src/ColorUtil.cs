/*
 * Named colours of the UI, from NativeCache's colour table, which is keyed by the enColor and
 * enQuality member names and by the guild roles.
 */
using UnityEngine;

public class ColorUtil
{
    public static Color GetColor(enColor color)
    {
        return Singleton<NativeCache>.Instance.GetColor(color.ToString());
    }

    public static Color GetColor(enQuality quality)
    {
        return Singleton<NativeCache>.Instance.GetColor(quality.ToString());
    }

    /// <summary>
    /// The colour of a guild role ("leader", "coleader", "member").
    /// </summary>
    public static Color GetGuildColor(string role)
    {
        return Singleton<NativeCache>.Instance.GetColor(role);
    }
}
