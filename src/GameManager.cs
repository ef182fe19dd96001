/*
 * Drives startup resource preparation and then hands control to a callback supplied by the caller.
 * CheckUpdate either unpacks the packaged files into the data directory or goes straight to the
 * remote check. Unpacking always ends by starting that check, which compares each listed file's
 * MD5 and downloads mismatched files one at a time through the thread manager. OnThreadCompleted
 * reports each finished download into m_downloadFiles, which the update coroutine polls, and
 * OnResInit ends the flow. At Awake the same object sets app-wide runtime options, and RestartGame
 * tears down and re-logs the session.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections;
using DG.Tweening;

public class GameManager : Manager
{
    /// <summary>
    /// Stored by CheckUpdate and invoked by OnResInit once extraction and the remote check have
    /// finished.
    /// </summary>
    private UpdateCallBack m_updateCallBack;
    /// <summary>
    /// Holds local paths whose background download has completed. IsDownOK finds a path here by
    /// exact string match, so each entry must equal the localFile passed to BeginDownload.
    /// </summary>
    private System.Collections.Generic.List<string> m_downloadFiles = new System.Collections.Generic.List<string>();
    public bool IsGameAgain;
    public enGameMgrState State { get; set; }

    private bool m_isPause; //app暂停 (杀进程，后台etc...)
    private bool m_isFocus; //app獲得焦點 (進入前台)

    void Awake()
    {
        // Keeps this object across scene loads, so its coroutines and RestartGame survive
        // SceneUtil.ReplaceScene.
        UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
        Init();
    }

    /// <summary>
    /// 检查更新
    /// </summary>
    /// <param name="updateCallBack"></param>
    public void CheckUpdate(UpdateCallBack updateCallBack)
    {
        AppFacade.Instance.SendNotification("view_update_message", new LoadingValue(38, "檢查配置更新..."));

        // With updating off, the callback runs at once. State and m_updateCallBack keep their old
        // values, and OnResInit is skipped.
        if (AppConst.UpdateMode == false)
        {
            updateCallBack.Invoke();
            return;
        }

        State = enGameMgrState.Download;
        m_updateCallBack = updateCallBack;

        // A version.txt already in the data directory marks a finished extraction, so only the
        // remote comparison is needed. Otherwise the packaged files are unpacked first.
        if (Directory.Exists(PathUtil.DataPath) && File.Exists(PathUtil.DataPath + "version.txt"))
        {
            StartCoroutine(OnUpdateResource());
        }
        else
        {
            StartCoroutine(OnExtractResource());
        }
    }

    IEnumerator OnUpdateResource()
    {
        LoadingProxy proxy = AppFacade.Instance.RetrieveProxy(LoadingProxy.NAME) as LoadingProxy;
        // This value is appended as a query string so each request URL differs and no cached copy
        // is returned. The same value is reused for every file in this pass.
        string random = DateTime.Now.ToString("yyyymmddhhmmss");
        string Url = proxy.ServersCfg.asset + "version.txt" + "?v=" + random;

        Debug.LogFormat("启动更新下载, DataPath = {0}", PathUtil.DataPath);
        Debug.LogFormat("LoadUpdate url = {0}", Url);

        WWW www = new WWW(Url);
        yield return www;

        // If the list download fails, the whole update stops and the quit dialog is shown before
        // any file is compared.
        if (www.error != null)
        {
            OnUpdateFailed(string.Empty);
            yield break;
        }

        if (!Directory.Exists(PathUtil.DataPath))
        {
            Directory.CreateDirectory(PathUtil.DataPath);
        }

        // The remote list overwrites the local one before any file is downloaded.
        File.WriteAllBytes(PathUtil.DataPath + "version.txt", www.bytes);
        string filesText = www.text;
        // Each line is read as "name|md5". Blank lines are skipped, and names and hashes are
        // trimmed, so stray whitespace or carriage returns are dropped.
        string[] files = filesText.Split('\n');
        bool updateFlag = false;

        for (int i = 0; i < files.Length; i++)
        {
            if (string.IsNullOrEmpty(files[i])) continue;

            string[] keyValue = files[i].Split('|');
            string fileName = keyValue[0];
            string localFile = (PathUtil.DataPath + fileName).Trim();
            // Entries that resolve outside the data directory, such as a name beginning with
            // "../", are skipped.
            if (!IsInsideDataPath(localFile)) continue;
            string path = Path.GetDirectoryName(localFile);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // A missing file is always fetched. An existing file is fetched only when its MD5
            // differs from the listed one, and it is deleted first; keyValue[1] is read only in
            // that case.
            bool canUpdate = !File.Exists(localFile);
            if (!canUpdate)
            {
                string remoteMd5 = keyValue[1].Trim();
                string localMd5 = CryptUtil.md5file(localFile);
                canUpdate = !remoteMd5.Equals(localMd5);
                if (canUpdate) File.Delete(localFile);
            }

            if (canUpdate)
            {
                //本地缺少文件
                string fileUrl = proxy.ServersCfg.asset + fileName + "?v=" + random;
                AppFacade.Instance.SendNotification("view_update_message", new LoadingValue(10 + (88 * i / files.Length), "更新資源文件..."));
                BeginDownload(fileUrl, localFile);

                // Downloads run one at a time: the coroutine yields every frame until
                // OnThreadCompleted has recorded this exact path.
                while (!(IsDownOK(localFile)))
                {
                    yield return new WaitForEndOfFrame();
                }

                updateFlag = true;
            }
        }

        yield return new WaitForEndOfFrame();
        // Progress 100 is reported only when something was downloaded; otherwise it reports 39,
        // the same value extraction ends on.
        if (updateFlag)
        {
            AppFacade.Instance.SendNotification("view_update_message", new LoadingValue(100, "檢查更新完成!!"));
        }
        else
        {
            AppFacade.Instance.SendNotification("view_update_message", new LoadingValue(39, "檢查更新完成!!"));
        }
        yield return new WaitForSeconds(0.5f);
        // Runs after a short pause so the final message stays visible.
        OnResInit();
    }

    IEnumerator OnExtractResource()
    {
        Debug.Log("----- 启动释放协成 ");

        string dataPath = PathUtil.DataPath; //数据目录
        string resPath = PathUtil.AppContentPath(); //游戏包资源目录

        string message = string.Empty;
        if (Directory.Exists(dataPath))
        {
            // Extraction starts from an empty data directory, which removes any earlier downloads.
            Directory.Delete(dataPath, true);
        }
        Directory.CreateDirectory(dataPath);

        string infile = resPath + "version.txt";
        string outfile = dataPath + "version.txt";

        if(File.Exists(outfile))
        {
            File.Delete(outfile);
        }

        message = "正在解壓資源文件...";

        // On Android the packaged content lives inside the APK, where File APIs can't reach it, so
        // it is read through WWW instead.
        if (Application.platform == RuntimePlatform.Android)
        {
            WWW www = new WWW(infile);
            yield return www;

            if (www.isDone)
            {
                File.WriteAllBytes(outfile, www.bytes);
            }
            yield return 0;
        }
        else
        {
            if (!File.Exists(infile))
            {
                // If there is no packaged list, an empty one is written, so ReadAllLines returns
                // no lines and nothing is extracted.
                File.WriteAllBytes(outfile, new byte[0]);
            }
            else
            {
                File.Copy(infile, outfile, true);
            }
        }
        yield return new WaitForEndOfFrame();

        //释放所有文件到数据目录
        string[] files = File.ReadAllLines(outfile);
        for (var i = 0; i < files.Length; i++)
        {
            string[] fs = files[i].Split('|');
            infile = resPath + fs[0];
            outfile = dataPath + fs[0];

            Debug.Log("正在解壓資源文件... >" + fs[0]);
            AppFacade.Instance.SendNotification("view_update_message", new LoadingValue(5 + (5 * i / files.Length), message));

            string dir = Path.GetDirectoryName(outfile);
            Debug.Log("解包文件 dir = " + dir);
            if (!Directory.Exists(dir))
            { 
                Directory.CreateDirectory(dir); 
            }

            if (Application.platform == RuntimePlatform.Android)
            {
                WWW www = new WWW(infile);
                yield return www;

                if (www.isDone)
                {
                    File.WriteAllBytes(outfile, www.bytes);
                }
                yield return 0;
            }
            else
            {
                if (File.Exists(outfile))
                {
                    File.Delete(outfile);
                }
                File.Copy(infile, outfile, true);
            }
            yield return new WaitForEndOfFrame();
        }

        message = "解壓完成完成!!!";
        AppFacade.Instance.SendNotification("view_update_message", new LoadingValue(39, message));
        yield return new WaitForSeconds(0.5f);

        //释放完成，开始启动更新资源
        StartCoroutine(OnUpdateResource());
    }

    public void OnResInit()
    {
        // Called only at the end of OnUpdateResource. ResManager.Init runs before the stored
        // callback fires.
        ResManager.Init();

        if (m_updateCallBack != null) m_updateCallBack.Invoke();
    }

    private static bool IsInsideDataPath(string file)
    {
        string dataPath = PathUtil.DataPath;
        // An empty data path falls back to the current directory. A trailing separator is added so
        // that a sibling directory such as "data2" does not pass the prefix test for "data".
        string basePath = Path.GetFullPath(string.IsNullOrEmpty(dataPath) ? "." : dataPath);
        if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) && !basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
        {
            basePath += Path.DirectorySeparatorChar;
        }
        string fullPath = Path.GetFullPath(file);
        return fullPath.StartsWith(basePath, StringComparison.Ordinal);
    }

    bool IsDownOK(string file)
    {
        return m_downloadFiles.Contains(file);
    }

    void BeginDownload(string url, string file)
    {
        Debug.Log("线程下载\nurl = " + url + "\nfile = " + file);
        object[] param = new object[] { url, file };
        ThreadEvent ev = new ThreadEvent();
        ev.Key = "view_update_download";
        ev.Params.AddRange(param);
        // OnThreadCompleted handles completion and records the path that IsDownOK polls for.
        this.ThreadManager.AddEvent(ev, OnThreadCompleted);   //线程下载
    }

    void OnThreadCompleted(NotiData data)
    {
        switch (data.Name)
        {
            case "view_update_extract"://解压一个完成
                break;
            case "view_update_download":
                {
                    // Adds the string form of the reported parameter to the list IsDownOK
                    // searches.
                    m_downloadFiles.Add(data.Param.ToString());
                }
                break;
        }
    }

    void OnUpdateFailed(string file)
    {
        AppFacade.Instance.SendNotification("view_update_message", new LoadingValue(50, "更新失败!" + file));

        // The dialog's only button quits the application, so a failed list download ends the
        // session.
        UIView.ShowUI<MessageBoxViewWithTitle>(new MessageBoxTitleCallback()
        {
            title = " 溫馨提醒",
            content = "更新失败，请检查网络!",
            middleBtnCb = () => { Application.Quit(); },
        });
    }

    //应用程序退出
    void OnDestroy()
    {
    }

    /// <summary>
    /// 初始化游戏管理器
    /// </summary>
    void Init()
    {
        Application.targetFrameRate = 30;
        Application.runInBackground = true;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        Input.multiTouchEnabled = false;

        // Turning off the logger silences every Debug call after this point, including the two
        // below and those in the update coroutines.
        Debug.logger.logEnabled = false; //关闭Debug

        //初始化语言
        SettingUtil.SetLangulage(enLangulage.Traditional);
        Debug.LogFormat("语言版本: {0}", SettingUtil.GetLangulage());
        Debug.LogFormat("平台类型: {0}", Application.platform);
    }

    public void RestartGame()
    {
        // Steps run in this order: SDK logout, close all sockets, return to the Loading scene.
        // The Loading scene registers fresh proxies and restarts login itself when its logo ends
        // (view_loading_end -> LoadingProxy.DoInitSdk), so no login is started here on the old ones.
        Debug.Log("SDK LogOut");
        SdkManager.DoLogout();

        Debug.Log("RestartGame");
        NetHelper.Instance.Disconnect();
        SceneUtil.ReplaceScene("Loading");
    }

    void OnEnable()
    {
        // Both flags reset whenever the component is enabled. The pause and focus handlers only
        // record and log them.
        m_isPause = false;
        m_isFocus = false;
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        m_isPause = pauseStatus;
        Debug.Log("OnApplicationPause  " + m_isPause + "  " + m_isFocus);
    }

    private void OnApplicationFocus(bool hasFocus)
    {
        m_isFocus = hasFocus;
        Debug.Log("OnApplicationFocus  " + m_isPause + "  " + m_isFocus);

        if (m_isFocus) //從其他應用軟體重新進入遊戲
        {
            Debug.Log("OnApplicationFocus 重新激活應用 ");
        }
    }
}
