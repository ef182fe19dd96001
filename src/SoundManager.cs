/*
 * Plays background music and sound effects through six AudioSources that Awake adds to this
 * object. One source is for music, one for general effects, and two pairs serve the A and B effect
 * methods, so those clips can overlap. Callers pass sound IDs, which NativeCache resolves to
 * resource names. LoadAudioClip loads those names from Resources under "Sounds/" and caches each
 * clip in a Hashtable keyed by the full path. Music and effects each honor their on/off switch
 * from SettingUtil before anything plays.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// 背景音乐及音效管理器
/// </summary>
public class SoundManager : Manager
{
    private AudioSource m_bgMusic; //背景音乐控件
    private AudioSource m_effect; //音效
    private AudioSource m_effectGameA1;
    private AudioSource m_effectGameA2;
    private AudioSource m_effectGameB1;
    private AudioSource m_effectGameB2;

    /// <summary>
    /// Cache of loaded clips keyed by "Sounds/..." path. It is only filled with non-null clips, and
    /// nothing here ever removes them.
    /// </summary>
    private Hashtable m_sounds = new Hashtable();

    /// <summary>
    /// The ID of the last music request that passed the music-enabled check. PlayLastBgMusic
    /// overwrites it before use.
    /// </summary>
    private string m_bgMusicName = string.Empty;

    /// <summary>
    /// 加載聲音
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public AudioClip LoadAudioClip(string path)
    {
        //增加資源文件的目錄層次
        path = string.Format("Sounds/{0}", path);
        // On a cache miss the clip is loaded and cached. A path that Resources cannot load returns
        // null and is not cached, so every later request for it loads again.
        AudioClip clip = Get(path);
        if (clip == null)
        {
            //加载音效资源
            clip = (AudioClip)Resources.Load(path, typeof(AudioClip));
            Add(path, clip);
        }

        return clip;
    }

    /// <summary>
    /// 背景音乐是否可以播放
    /// </summary>
    /// <returns></returns>
    public bool CanPlayBackSound()
    {
        string keyName = "big2tycoontw_BackSound";
        // The default of 1 makes music allowed on a device where the key was never saved.
        int value = PlayerPrefs.GetInt(keyName, 1);
        //1为允许播放。0为禁止播放。
        return value == 1;
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="name">背景音乐ID</param>
    /// <param name="canPlay">是否可以播放</param>
    public void PlayBgMusic(string name, bool canPlay)
    {
        // With music switched off, the request is dropped entirely and m_bgMusicName is left
        // unchanged.
        if (!SettingUtil.GetMusic())
        {
            return;
        }

        m_bgMusicName = name;
        name = Singleton<NativeCache>.Instance.LoadSoundCfgByID(name);

        // Any resolved name that contains the current clip's name counts as the same song. For
        // example, a resolved "music/hall" with a loaded clip named "hall" keeps playing with no
        // restart, unless canPlay is false, in which case it stops.
        if (m_bgMusic.clip != null && name.IndexOf(m_bgMusic.clip.name) > -1)
        {
            //一样的歌，如果有停止播放的要求，则停止播放
            if (!canPlay)
            {
                m_bgMusic.Stop();
                m_bgMusic.clip = null;
                // The clip reference is cleared before the memory cleanup so the stopped clip is
                // no longer held by the source.
                MemoryUtil.ClearMemory();
            }
            return;
        }

        if (canPlay)
        {
            m_bgMusic.loop = true;
            m_bgMusic.clip = LoadAudioClip(name);
            m_bgMusic.Play();
        }
        else
        {
            m_bgMusic.Stop();
            m_bgMusic.clip = null;
            MemoryUtil.ClearMemory();
        }
    }

    /// <summary>
    /// 音效是否可以播放
    /// </summary>
    /// <returns></returns>
    public bool CanPlaySoundEffect()
    {
        string keyName = "big2tycoontw_SoundEffect";
        // The default of 1 means effects are allowed when the key was never saved. This value
        // gates only Play; the named effect methods check SettingUtil.GetSound instead.
        int value = PlayerPrefs.GetInt(keyName, 1);
        //1为允许播放。0为禁止播放。
        return value == 1;
    }

    public void PlayEffect(string name)
    {
        if (!SettingUtil.GetSound())
        {
            return;
        }
        name = Singleton<NativeCache>.Instance.LoadSoundCfgByID(name);
        // Every effect method sets loop to false before play. A new request on the same source
        // replaces whatever clip it was playing.
        m_effect.loop = false;
        m_effect.clip = LoadAudioClip(name);
        m_effect.Play();
    }
    public void PlayEffectA(string name)
    {
        if (!SettingUtil.GetSound())
        {
            return;
        }
        name = Singleton<NativeCache>.Instance.LoadSoundCfgByID(name);
        m_effectGameA1.loop = false;
        m_effectGameA1.clip = LoadAudioClip(name);
        m_effectGameA1.Play();
    }
    public void PlayEffectB(string name)
    {
        if (!SettingUtil.GetSound())
        {
            return;
        }
        name = Singleton<NativeCache>.Instance.LoadSoundCfgByID(name);
        m_effectGameB1.loop = false;
        m_effectGameB1.clip = LoadAudioClip(name);
        m_effectGameB1.Play();
    }
    /// <summary>
    /// Starts two clips at once on the separate A1 and A2 sources, so neither cuts off the other.
    /// </summary>
    public void Play2EffectA(string nameA, string nameB)
    {
        if (!SettingUtil.GetSound())
        {
            return;
        }
        nameA = Singleton<NativeCache>.Instance.LoadSoundCfgByID(nameA);
        m_effectGameA1.loop = false;
        m_effectGameA1.clip = LoadAudioClip(nameA);
        m_effectGameA1.Play();

        nameB = Singleton<NativeCache>.Instance.LoadSoundCfgByID(nameB);
        m_effectGameA2.loop = false;
        m_effectGameA2.clip = LoadAudioClip(nameB);
        m_effectGameA2.Play();
    }
    public void Play2EffectB(string nameA, string nameB)
    {
        if (!SettingUtil.GetSound())
        {
            return;
        }
        nameA = Singleton<NativeCache>.Instance.LoadSoundCfgByID(nameA);
        m_effectGameB1.loop = false;
        m_effectGameB1.clip = LoadAudioClip(nameA);
        m_effectGameB1.Play();

        nameB = Singleton<NativeCache>.Instance.LoadSoundCfgByID(nameB);
        m_effectGameB2.loop = false;
        m_effectGameB2.clip = LoadAudioClip(nameB);
        m_effectGameB2.Play();
        Debug.LogFormat("-------- A :{0}, B: {1}", nameA, nameB);
    }
    /// <summary>
    /// 在指定位置播放声音
    /// </summary>
    /// <param name="clip"></param>
    /// <param name="position"></param>
    public void Play(AudioClip clip, Vector3 position)
    {
        if (!CanPlaySoundEffect())
        {
            return;
        }

        // PlayClipAtPoint plays outside the six managed sources, so StopEfffect does not clear it.
        AudioSource.PlayClipAtPoint(clip, position);
    }

    /// <summary>
    /// 停止背景音乐
    /// </summary>
    public void StopBgMusic()
    {
        m_bgMusic.clip = null;
    }

    /// <summary>
    /// Chooses the music ID from the game state, with "10" in the hall and "11" elsewhere, then
    /// plays it looping.
    /// </summary>
    public void PlayLastBgMusic()
    {
        if (MgrHelper.GameMgr.State == enGameMgrState.Hall)
        {
            m_bgMusicName = "10";
        }
        else
        {
            m_bgMusicName = "11";
        }
        PlayBgMusic(m_bgMusicName, true);
    }

    public void StopEfffect()
    {
        m_effect.clip = null;
        m_effectGameA1.clip = null;
        m_effectGameA2.clip = null;
        m_effectGameB1.clip = null;
        m_effectGameB2.clip = null;
    }

    /// <summary>
    /// The sources are created here, so every Play method depends on this Awake having run. The
    /// AudioListener added here also makes this object the scene's listener.
    /// </summary>
    void Awake()
    {
        m_bgMusic = gameObject.AddComponent<AudioSource>();
        m_effect = gameObject.AddComponent<AudioSource>();
        m_effectGameA1 = gameObject.AddComponent<AudioSource>();
        m_effectGameA2 = gameObject.AddComponent<AudioSource>();
        m_effectGameB1 = gameObject.AddComponent<AudioSource>();
        m_effectGameB2 = gameObject.AddComponent<AudioSource>();
        gameObject.AddComponent<AudioListener>();
    }

    void Add(string key, AudioClip value)
    {
        // The Hashtable indexer returns null for a missing key, so this test covers both absent
        // keys and duplicates. An existing entry is never replaced.
        if (m_sounds[key] != null)
        {
            return;
        }

        if (value == null)
        {
            return;
        }

        m_sounds.Add(key, value);
    }

    /// <summary>
    /// Returns null on a miss, which tells LoadAudioClip to load from Resources.
    /// </summary>
    AudioClip Get(string key)
    {
        if (m_sounds[key] == null)
        {
            return null;
        }

        return m_sounds[key] as AudioClip;
    }

    /// <summary>
    /// 播放一个按钮声音
    /// </summary>
    public void PlayOnClick()
    {
        PlayEffect("101");
    }

    public void PlayGetItem()
    {
        PlayEffect("104");
    }

    /// <summary>
    /// 打开界面，操作成功
    /// </summary>
    public void PlayOperationSuccess()
    {
        PlayEffect("105");
    }
    /// <summary>
    /// 关闭界面，操作失败
    /// </summary>
    public void PlayOperationFail()
    {
        PlayEffect("106");
    }
}
