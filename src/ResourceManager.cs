/*
 * Loads asset bundles from the data directory and caches them by file name. LoadAsset lower-cases
 * the bundle name and calls LoadAssetBundle, which adds the suffix, reads the file into memory and
 * loads each bundle only once.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class ResourceManager : Manager {

    private AssetBundle shared;

    private AssetBundle assetbundle;
    //bundle缓存
    private Dictionary<string, AssetBundle> bundles;

    string[] m_Variants = new string[] { };

    void Awake() {
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Must run before any load, because the cache is created only here.
        bundles = new Dictionary<string, AssetBundle>();
    }


    public T LoadAsset<T>(string abname, string assetname) where T : UnityEngine.Object
    {
        // Bundle names are lower-cased, so callers may pass any case and the cache keys stay
        // consistent.
        abname = abname.ToLower();
        AssetBundle ab = LoadAssetBundle(abname);

        if (ab == null)
        {
            return null;
        }
        return ab.LoadAsset<T>(assetname);
    }

    public AssetBundle LoadAssetBundle(string abName)
    {
        //没有后缀名就添加后缀名
        if (!abName.EndsWith(".assetbundle"))
        {
            abName += ".assetbundle";
        }

        //真实目录，一定要有
        string resPath = PathUtil.DataPath + abName;
        // Only files in the data directory are read, where extraction and downloads place them; a
        // missing file returns null.
        if (!System.IO.File.Exists(resPath))
        {
            Debug.LogFormat("cannot find {0} file", abName);
            return null;
        }

        AssetBundle bundle = null;
        if (!bundles.ContainsKey(abName))
        {
            byte[] stream = System.IO.File.ReadAllBytes(resPath);
            // An empty file returns null without being cached, so it is read again on the next
            // request.
            if (stream.Length <= 0)
                return null;
            bundle = AssetBundle.LoadFromMemory(stream);

            bundles.Add(abName, bundle);
        }
        else
        {
            bundles.TryGetValue(abName, out bundle);
        }

        return bundle;
    }

    void OnDestroy()
    {
        if (shared != null)
            shared.Unload(true);
        if (bundles != null)
        {
            foreach (AssetBundle ab in bundles.Values)
            {
                if (ab != null)
                    ab.Unload(true);
            }
            bundles.Clear();
        }
    }
}
