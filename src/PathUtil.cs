/*
 * Where things are: Resources paths of UI prefabs, items, effects and sprites, and the folders of
 * the resource update. The Get*Item/GetGameUI/Get*Prefab methods return a new instance of the
 * prefab; the sprite getters load the Sprite.
 */
using UnityEngine;

public class PathUtil
{
    /// <summary>
    /// Writable folder of the downloaded and extracted resources; ends in '/'.
    /// </summary>
    public static string DataPath
    {
        get { return Application.persistentDataPath + "/res/"; }
    }

    /// <summary>
    /// Read-only resources shipped with the app; ends in '/'.
    /// </summary>
    public static string AppContentPath()
    {
        return Application.streamingAssetsPath + "/";
    }

    public static string GetHallUIPath(string name)
    {
        return "UIPrefab/Hall/" + name;
    }

    public static string GetGameUIPath(string name)
    {
        return "UIPrefab/Game/" + name;
    }

    public static GameObject GetHallItem(string name)
    {
        return Instantiate("UIPrefab/Item/" + name);
    }

    public static GameObject GetGameUI(string name)
    {
        return Instantiate(GetGameUIPath(name));
    }

    public static GameObject GetParticleItem(string name)
    {
        return Instantiate("Particle/" + name);
    }

    public static GameObject GetEffectItem(string name)
    {
        return Instantiate("Effect/" + name);
    }

    public static GameObject GetStickerItem(string name)
    {
        return Instantiate("Sticker/" + name);
    }

    public static GameObject GetGiftPrefab(string name)
    {
        return Instantiate("Gift/" + name);
    }

    public static Sprite GetImage(string name)
    {
        return Resources.Load<Sprite>("Image/" + name);
    }

    public static Sprite GetAvatar(int id)
    {
        return Resources.Load<Sprite>("Avatar/avatar_" + id);
    }

    public static Sprite GetFlag(string name)
    {
        return Resources.Load<Sprite>("Flag/" + name);
    }

    public static Sprite GetTitle(string name)
    {
        return Resources.Load<Sprite>("Title/" + name);
    }

    public static Sprite GetItemIcon(string name)
    {
        return Resources.Load<Sprite>("ItemIcon/" + name);
    }

    public static Sprite GetPokerCard(string name)
    {
        return Resources.Load<Sprite>("Poker/" + name);
    }

    public static Sprite GetStickerIcon(string name)
    {
        return Resources.Load<Sprite>("StickerIcon/" + name);
    }

    public static Sprite GetActivityBar(string name)
    {
        return Resources.Load<Sprite>("Activity/Bar/" + name);
    }

    public static Sprite GetActivityMini(string name)
    {
        return Resources.Load<Sprite>("Activity/Mini/" + name);
    }

    public static Sprite GetStoreBam(string name)
    {
        return Resources.Load<Sprite>("Store/" + name);
    }

    public static Sprite GetVipBenefitIcon(string name)
    {
        return Resources.Load<Sprite>("Vip/" + name);
    }

    public static Material GetGrayMaterial()
    {
        return Resources.Load<Material>("Material/Gray");
    }

    /// <summary>
    /// From Resources, or from the asset bundle named by the path's folder when fromBundle.
    /// </summary>
    public static T GetAssetBundle2Object<T>(string path, bool fromBundle) where T : Object
    {
        if (!fromBundle)
        {
            return Resources.Load<T>(path);
        }
        int index = path.LastIndexOf('/');
        return MgrHelper.ResMgr.LoadAsset<T>(path.Substring(0, index), path.Substring(index + 1));
    }

    static GameObject Instantiate(string path)
    {
        Object prefab = Resources.Load(path);
        if (prefab == null)
        {
            return null;
        }
        return Object.Instantiate(prefab) as GameObject;
    }
}
