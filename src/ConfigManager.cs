/*
 * Loads JSON config data and runs the startup load of native configs. LoadData reads a text asset
 * from the "Configs/" path and deserializes it into a List<T>. LoadNativeCfg builds a progress
 * reporter and starts a coroutine. The coroutine calls NativeCache loaders in four batches, with a
 * frame yield after each one. It reports progress at 40, 43, 46, 49 and finally 50, then calls the
 * callback.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 配置管理器
/// </summary>
public class ConfigManager : Manager
{
    /// <summary>
    /// 读取文件数据
    /// 仅适用于专门存放JSON格式解析的数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public List<T> LoadData<T>(string fileName)
    {
        Debug.LogFormat("LoadData file name : {0}.json", fileName);
        TextAsset textAsset = PathUtil.GetAssetBundle2Object<TextAsset>("Configs/" + fileName, false);

        JsonSerializer serializer = new JsonSerializer();
        StringReader jsonStringReader = null;
        jsonStringReader = new StringReader(textAsset.text);
        // The whole text must be a JSON array; the `as` cast yields null if the result is not a
        // List<T>.
        object list = serializer.Deserialize(new JsonTextReader(jsonStringReader), typeof(List<T>));
        return list as List<T>;
    }

    public void LoadNativeCfg(LoadNativeCfgCallBack callback)
    {
        LoadingProgress _ =
           (int percent, string msg) =>
           {
               // Clamps percent into 0..100, e.g. 120 becomes 100 and -5 becomes 0, before it is
               // sent as a LoadingValue.
               percent = Mathf.Max(0, Mathf.Min(100, percent));
               AppFacade.Instance.SendNotification("view_update_message", new LoadingValue(percent, msg));
           };
        StartCoroutine(LoadDataFromFile(callback, _));
    }

    private IEnumerator LoadDataFromFile(LoadNativeCfgCallBack callback, LoadingProgress progress)
    {
        progress(40, "讀取配置數據...");
        NativeCache.Instance.LoaColorNativeCfg();
        NativeCache.Instance.LoadActivityNativeCfg(); // 全服活動配置
        NativeCache.Instance.LoadMsgErrorCodeData();
        NativeCache.Instance.LoadI18nData();
        // Yielding null resumes on the next frame, so the loading batches run across separate
        // frames.
        yield return null;

        progress(43, "讀取置數據...");
        NativeCache.Instance.LoadTitleResData();
        NativeCache.Instance.LoadCountryResData();
        NativeCache.Instance.LoadItemNativeCfg();
        NativeCache.Instance.LoadStickerNativeCfg();
        yield return null;

        progress(46, "更新玩家數據...");
        NativeCache.Instance.LoadVipNativeCfg();
        NativeCache.Instance.LoadAchievementNativeCfg();
        NativeCache.Instance.LoadGuildContributeNativeCfg();
        yield return null;

        progress(49, "更新玩家數據...");
        NativeCache.Instance.LoadMissionNativeCfg();
        NativeCache.Instance.LoadSoundCfg();
        NativeCache.Instance.LoadGiftNativeCfg();// 禮品禮盒配置
        yield return null;

        progress(50, "更新玩家完成...");
        // Runs only after all four batches have finished.
        callback();
        yield return null;
    }
}
