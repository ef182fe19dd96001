/*
 * The one PureMVC facade of the game, and the keeper of its managers. StartUp runs once, however
 * often it is called, and adds every manager to one GameObject that survives scene loads, plus the
 * SdkManager object (which receives the SDK's callbacks by that name) and the UIRoot object.
 * Managers are found again by name; GetManager adds one that is missing, so a manager that removed
 * itself (ProtocolMgr after each login) is there again the next time it is asked for.
 */
using System.Collections.Generic;
using UnityEngine;

public class AppFacade : Facade
{
    private static AppFacade m_instance;
    private GameObject m_managerObject;
    private Dictionary<string, Component> m_managers = new Dictionary<string, Component>();
    private bool m_started;

    public static AppFacade Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new AppFacade();
            }
            return m_instance;
        }
    }

    public void StartUp()
    {
        if (m_started)
        {
            return;
        }
        m_started = true;

        AddManager<GameManager>("GameManager");
        AddManager<ResourceManager>("ResourceManager");
        AddManager<NetworkManager>("NetworkManager");
        AddManager<SoundManager>("SoundManager");
        AddManager<ConfigManager>("ConfigManager");
        AddManager<ProtocolMgr>("ProtocolMgr");
        AddManager<AtlasManager>("AtlasManager");
        AddManager<B2TableManager>("B2TableManager");
        AddManager<TimerManager>("TimerManager");
        AddManager<ThreadManager>("ThreadManager");

        GameObject sdk = new GameObject("SdkManager");
        Object.DontDestroyOnLoad(sdk);
        sdk.AddComponent<SdkManager>();

        UIRoot uiRoot = new GameObject("UIRoot").AddComponent<UIRoot>();
        Object.DontDestroyOnLoad(uiRoot.gameObject);
    }

    private T AddManager<T>(string name) where T : Component
    {
        T manager = FindManager<T>(name);
        if (manager != null)
        {
            return manager;
        }

        if (m_managerObject == null)
        {
            m_managerObject = new GameObject("AppManagers");
            Object.DontDestroyOnLoad(m_managerObject);
        }
        manager = m_managerObject.AddComponent<T>();
        m_managers[name] = manager;
        return manager;
    }

    private T FindManager<T>(string name) where T : Component
    {
        Component manager;
        if (!m_managers.TryGetValue(name, out manager))
        {
            return null;
        }
        // A destroyed component compares equal to null.
        if (manager == null)
        {
            m_managers.Remove(name);
            return null;
        }
        return manager as T;
    }

    public T GetManager<T>(string name) where T : Component
    {
        return AddManager<T>(name);
    }

    public void RemoveManager(string name)
    {
        Component manager;
        if (!m_managers.TryGetValue(name, out manager))
        {
            return;
        }
        m_managers.Remove(name);
        if (manager != null)
        {
            Object.Destroy(manager);
        }
    }
}
