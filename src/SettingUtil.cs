/*
 * The player's settings. Music and sound are kept in PlayerPrefs under the keys SoundManager reads
 * (1 = on, the default), so a switch takes effect at once and is still there after a restart. The
 * language is set at every start by GameManager; the resource version by each login.
 */
using UnityEngine;

public class SettingUtil
{
    private const string KEY_MUSIC = "big2tycoontw_BackSound";
    private const string KEY_SOUND = "big2tycoontw_SoundEffect";
    private const string KEY_RES_VER = "big2tycoontw_ResVer";

    private static enLangulage m_langulage = enLangulage.Traditional;

    public static enLangulage GetLangulage()
    {
        return m_langulage;
    }

    public static void SetLangulage(enLangulage langulage)
    {
        m_langulage = langulage;
    }

    /// <summary>
    /// The locale name of the language, as the servers and the SDK take it.
    /// </summary>
    public static string GetLangulageString()
    {
        switch (m_langulage)
        {
            case enLangulage.Simplified:
                return "zh_CN";
            case enLangulage.English:
                return "en_US";
            default:
                return "zh_TW";
        }
    }

    public static bool GetMusic()
    {
        return PlayerPrefs.GetInt(KEY_MUSIC, 1) == 1;
    }

    public static void SetMusic(bool on)
    {
        PlayerPrefs.SetInt(KEY_MUSIC, on ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static bool GetSound()
    {
        return PlayerPrefs.GetInt(KEY_SOUND, 1) == 1;
    }

    public static void SetSound(bool on)
    {
        PlayerPrefs.SetInt(KEY_SOUND, on ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static string GetResVer()
    {
        return PlayerPrefs.GetString(KEY_RES_VER, string.Empty);
    }

    public static void SetResVer(string version)
    {
        PlayerPrefs.SetString(KEY_RES_VER, version);
        PlayerPrefs.Save();
    }
}
