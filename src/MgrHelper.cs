/*
 * Static shortcuts to the managers registered with AppFacade. Each getter looks up its manager by
 * name on every access and caches nothing, so it returns whatever GetManager holds at that moment.
 */
using UnityEngine;

public class MgrHelper
{

    #region Manager
    public static ResourceManager ResMgr
    {
        get
        {
            return AppFacade.Instance.GetManager<ResourceManager>("ResourceManager");
        }
    }

    public static NetworkManager NetMgr
    {
        get
        {
            return AppFacade.Instance.GetManager<NetworkManager>("NetworkManager");
        }
    }

    public static SoundManager SoundMgr
    {
        get
        {
            return AppFacade.Instance.GetManager<SoundManager>("SoundManager");
        }
    }

    public static ConfigManager CfgMgr
    {
        get
        {
            return AppFacade.Instance.GetManager<ConfigManager>("ConfigManager");
        }
    }

    /// <summary>
    /// NetworkManager's error handlers use this to set State and call RestartGame.
    /// </summary>
    public static GameManager GameMgr
    {
        get
        {
            return AppFacade.Instance.GetManager<GameManager>("GameManager");
        }
    }

    public static B2TableManager TabelMgr
    {
        get
        {
            return AppFacade.Instance.GetManager<B2TableManager>("B2TableManager");
        }
    }

    public static AtlasManager AtlasMgr
    {
        get
        {
            return AppFacade.Instance.GetManager<AtlasManager>("AtlasManager");
        }
    }
    #endregion
}
