using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoginScene : MonoBehaviour
{
    private List<AccountsVo> m_accounts = new List<AccountsVo>();

    void Start()
    {
        SendLogin();
    }

    void SendLogin()
    {
        AccountsReq req = new AccountsReq();

        Send<AccountsRes>("user_get_accounts", JsonUtil.SerializeObject(req), (res) =>
        {
            m_accounts.Clear();

            foreach (AccountsVo accountsVo in res.accounts)
            {
                if (accountsVo.access_token == null)
                    continue;
                m_accounts.Add(accountsVo);
            }

            UIView.ShowUI<LoignView>(m_accounts);
        });
    }

    private Transform m_list;
    void CreateList()
    {
        GoHelper.ClearChild(m_list);

        foreach (AccountsVo m in m_accounts)
        {
            CreateItem(m);
        }
    }

    void CreateItem(AccountsVo m)
    {
        GameObject go = PathUtil.GetHallItem("item_login");
        go.transform.SetParent(m_list);
        go.transform.localScale = Vector3.one;

        Text txt_desc = GoHelper.Get<Text>(go.transform, "txt_desc");
        txt_desc.text = string.Format("uid: {0}, token:{1}", m.uid, m.access_token);

        Button btn_login = GoHelper.Get<Button>(go.transform, "btn_login");
        btn_login.onClick.AddListener(DoLogin);
    }

    /// <summary>
    /// 登录操作
    /// </summary>
    void DoLogin()
    {
        UnityEngine.Debug.Log("DoLogin");
    }

    public void Send<T>(string action, string json, HttpReqCallback<T> callback)
    {
        string url = AppConst.WebUrl;
        string gameCode = "big2tycoontw";
        string token = string.Empty;
        string version = "1";
        string store = "google_play";
        string deviceId = "POSTMAN";

        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("action", action);
        dic.Add("token", token);
        dic.Add("version", version);
        dic.Add("store", store);
        dic.Add("device_id", deviceId);
        dic.Add("payload", json);
        dic.Add("hash", CryptUtil.md5(SortedDictionary2String(dic)));
		StartCoroutine(SendHttp<T>(action, url + gameCode + "/", dic, callback));
    }
	
    IEnumerator SendHttp<T>(string action, string url, Dictionary<string, string> post, HttpReqCallback<T> dataCallback)
    {
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> tmp in post)
        {
            form.AddField(tmp.Key, tmp.Value);
        }

        WWW www = new WWW(url, form);
        yield return www;
        if (www.error != null)
        {
            UnityEngine.Debug.Log(www.error);
        }
        else
        {
            HttpBaseRes res = Newtonsoft.Json.JsonConvert.DeserializeObject<HttpBaseRes>(www.text);

            UnityEngine.Debug.Log(string.Format("--- {0} 返回 payload --- \n {1}",action, res.Payload));
            if (res.Result)
            {
                HttpBaseResPayload<T> payload = Newtonsoft.Json.JsonConvert.DeserializeObject<HttpBaseResPayload<T>>(res.Payload);
                dataCallback.Invoke(payload.Data);
            }
            else
            {
                UnityEngine.Debug.Log(res.Payload);
            }
        }
        www.Dispose();
    }

    string SortedDictionary2String(Dictionary<string, string> dict)
    {
        string config_res = null;
        List<KeyValuePair<string, string>> tmp = new List<KeyValuePair<string, string>>(dict);
        tmp.Sort(delegate (KeyValuePair<string, string> s1, KeyValuePair<string, string> s2) { return s1.Key.CompareTo(s2.Key); });

        foreach (KeyValuePair<string, string> obj in tmp)
            config_res += obj.Value.ToString() + "|";

        string key = "YOUR_NET_KEY";
        config_res = config_res.Substring(0, config_res.Length - 1) + key;
        return config_res;
    }

    void HttpNotifications(string notifications)
    {
        Debug.Log("notifications = " + notifications);
    }
}

[Serializable]
public class AccountsReq
{
    public AccountsReq()
    {

    }
    public string id { set; get; }
}

[Serializable]
public class AccountsRes
{
    public AccountsRes()
    {

    }
    public List<AccountsVo> accounts { set; get; }
}

[Serializable]
public class AccountsVo
{
    public AccountsVo()
    {

    }
    public string uid { set; get; }
    public string token { set; get; }
    public string access_token { set; get; }
}
