/*
 * Sends HTTP POST requests for configuration and handles the replies. Post sorts the action and
 * payload into form fields and starts PostHttp. PostHttp waits for the response, decodes a JSON
 * envelope and, on success, decodes its Payload string again to pass the typed Data to the
 * callback. Failures never reach the callback. A network error offers a restart, an outdated
 * version opens the app store and quits, and maintenance or any other code shows a quit dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class NetworkManager : Manager
{
    #region HTTP协议
    /// <summary>
    /// Post the specified action, payload of an object.
    /// </summary>
    /// <param name="action">Action.</param>
    /// <param name="payload">Payload.</param>
    /// <param name="callback">Callback.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public void Post<T>(string action, string payload, HttpReqCallback<T> callback)
    {
        Debug.Log(string.Format("--- http請求 --- action：{0} \n {1}", action, payload));

        // Form fields come from StringUtil.SortePlayload. Every request goes to one fixed
        // endpoint, whatever the action.
        Dictionary<string, string> postParams = StringUtil.SortePlayload (action, payload);

        string url = AppConst.WebUrl + "big2tycoontw/";

        StartCoroutine (PostHttp<T> (action, url, postParams, callback));
    }

    IEnumerator PostHttp<T>(string action, string url, Dictionary<string, string> post, HttpReqCallback<T> dataCallback)
    {
        Debug.Log("URL = " + url);
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> tmp in post)
        {
            form.AddField(tmp.Key, tmp.Value);
        }

        WWW www = new WWW(url, form);
        yield return www;

        // Progress 24 is reported before the error check, so it also appears on failures.
        AppFacade.Instance.SendNotification("view_update_message", new LoadingValue(24, "收到配置數據..."));

        if (www.error != null)
        {
            //网络出现错误
            UIHelper.ShowMsgBoxWithMiddleBtn(www.error, () =>
            {
                MgrHelper.GameMgr.RestartGame();
            });
        }
        else
        {
            Debug.Log(www.text);
            // The envelope's Payload is itself a JSON string, decoded again below into the shape
            // each outcome needs.
            HttpBaseRes res = Newtonsoft.Json.JsonConvert.DeserializeObject<HttpBaseRes>(www.text);
            Debug.Log(string.Format("--- {0} 返回 payload --- \n {1}", action, res.Payload));

            if (res.Result)
            {
                HttpBaseResPayload<T> payload = Newtonsoft.Json.JsonConvert.DeserializeObject<HttpBaseResPayload<T>>(res.Payload);

                AppFacade.Instance.SendNotification("view_update_message", new LoadingValue(30, "反序列號配置數據..."));

                // Only Data is passed on, and the callback runs only when Result is true.
                dataCallback(payload.Data);
            }
            else
            {
                //弹出失败提示
                if (res.Code == "VERSION_TOO_OLD")
                {
                    //版本太低
                    HttpOldVersionData data = Newtonsoft.Json.JsonConvert.DeserializeObject<HttpOldVersionData>(res.Payload);

                    //弹出提示
                    UIView.ShowUI<MessageBoxView>(new MessageBoxCallback
                    {
                        content = "你的版本太低，請更新版本。",
                        middleBtnCb = () =>
                        {
                            //打开AppStore 更新界面
                            string package_id = string.Empty;
                            // If the reply's package id is empty, a built-in default is used.
                            if (string.IsNullOrEmpty(data.error_data.data.package_id))
                            {
                                package_id = "com.galrovex.btttw";
                            }
                            else
                            {
                                package_id = data.error_data.data.package_id;
                            }

                            MgrHelper.GameMgr.State = enGameMgrState.Download;
                            SdkManager.OpenAppStore(package_id);
                            // 3秒后关闭
                            Sequence sequence = DOTween.Sequence();
                            sequence.AppendInterval(3);
                            sequence.OnComplete(() =>
                            {
                                Application.Quit();
                            });
                        }
                    });
                }
                else if (res.Code == "MAINTENANCE")
                {
                    HttpErrorData data = Newtonsoft.Json.JsonConvert.DeserializeObject<HttpErrorData>(res.Payload);

                    // The reply's ttl is formatted by TimeUtil.TimeSpan2Hms and inserted after the
                    // server's message.
                    string msg = string.Format("{0}，預計{1}小時后開啟伺服務器。", data.error_data.message, TimeUtil.TimeSpan2Hms(data.error_data.data.ttl));
                    UIHelper.ShowMsgBoxWithQuit(msg);
                }
                else
                {
                    UIHelper.ShowMsgBoxWithQuit("出現錯誤，請聯繫客服。");
                }
            }
        }
        www.Dispose();
    }
    #endregion
}
