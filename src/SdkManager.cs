/*
 * Bridges the game to a static Java class in the Android SDK and routes the SDK's answers back
 * into the game. The static methods forward a call through CallSdkFunc only when AppConst.OpenSDK
 * is true, and Awake sets that flag only on Android, so in the editor and on other platforms every
 * call is a no-op. Results come back as one JSON string in SdkCallbackMessage, which dispatches on
 * its type to a handler. Handlers update PureMVC proxies, send notifications, or show tips and
 * dialogs. A code of 0 (SdkConst.SUCCESS) means success in every handler. Account binding is a
 * chain: the fetch result decides whether to switch to an existing account through
 * SetUserAndLogout or to bind through BindNetworkUser, and each of those reports back through its
 * own callback.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// SDK管理器
/// </summary>
public class SdkManager : MonoBehaviour
{
    void Awake()
    {
        // The static SDK methods read this flag on every call, so any of them called before this
        // Awake runs sees the flag's prior value rather than one that reflects the platform.
        if (Application.platform == RuntimePlatform.Android)
        {
            AppConst.OpenSDK = true;
        }
        else
        {
            AppConst.OpenSDK = false;
        }
    }


    /// <summary>
    /// Android SDK调用所有接口的类名
    /// </summary>
    private const string SDK_JAVA_CLASS = "com.galrovex.sdk.UnityCallAndroid";

    /// <summary>
    /// 初始化SDK
    /// </summary>
    public static void InitSDK()
    {
        string app_id = "YOUR_APP_ID";
        string app_key = "YOUR_APP_KEY";
        // The language string is read even when the SDK is off, but it is only passed on inside
        // the guarded call.
        string lang = SettingUtil.GetLangulageString();
        if (AppConst.OpenSDK)
        {
            CallSdkFunc("initSDK", app_id, app_key, lang);
        }
    }

    /// <summary>
    /// 执行登录
    /// </summary>
    public static void Login()
    {
        if (AppConst.OpenSDK)
        {
            CallSdkFunc("login");
        }
    }


    /// <summary>
    /// 登录游戏 
    /// </summary>
    public static void LoginGoogleGame()
    {
        if (AppConst.OpenSDK)
        {
            CallSdkFunc("loginGoogleGame");
        }
    }

    /// <summary>
    /// 切换账号
    /// </summary>
    public static void SwitchAccount()
    {
        if (AppConst.OpenSDK)
        {
            CallSdkFunc("switchAccount");
        }
    }

    /// <summary>
    /// 綁定用戶
    /// </summary>
    public static void SetUserAndLogout(TouchUser user)
    {


        // A null user is reported as a bind failure and stops here, before the platform check, so
        // the tip also appears off Android.
        if (user == null)
        {
            string msg = "綁定賬號失敗！平台用戶出錯。";
            TipsNoticeView.getInstance.ShowTips(msg);
            return;
        }

        if (AppConst.OpenSDK)
        {
            // The argument order must match the Java method's parameter order exactly, because
            // CallSdkFunc passes them positionally.
            CallSdkFunc("setUserAndLogout", user.uid, user.name, user.token, user.accessToken , user.googleId);
        }
    }

    public static void BindNetworkUser(GoogleGameUser user)
    {

        // A null user gets the same early failure tip as SetUserAndLogout, shown regardless of
        // platform.
        if (user == null)
        {
            string msg = "綁定賬號失敗！GoogleGame賬戶出錯。";
            TipsNoticeView.getInstance.ShowTips(msg);
            return;
        }

        if (AppConst.OpenSDK)
        {
            CallSdkFunc("bindNetworkUser", user.network, user.playerId, user.playerName, user.playerAvaterUrl, user.playerToken);
        }
    }


    /// <summary>
    /// 執行退出
    /// </summary>
    public static void DoLogout()
    {
        if (AppConst.OpenSDK)
        {
            CallSdkFunc("logout");
        }
    }

    /// <summary>
    /// 聯系客服
    /// </summary>
    public static void ContactCs()
    {
        if (AppConst.OpenSDK)
        {
            CallSdkFunc("contactCs");
        }
    }


    public static void OpenAppStore(string packageId)
    {
        Debug.Log(" OpenAppStore packageId: " + packageId);
        if (AppConst.OpenSDK)
        {
            CallSdkFunc("openAppStore", packageId);
        }
    }



    /// <summary>
    /// Builds a '|'-separated list of store product ids from every configured product and asks the
    /// SDK for their details; the answer arrives later as a getItemsDetail callback handled by
    /// OnGetItemsDetail.
    /// </summary>
    public static void GetItemsDetail(Dictionary<string, ProductCfgVo> dict)
    {

        string productIds = string.Empty;

        foreach (KeyValuePair<string, ProductCfgVo> kv in dict)
        {
            string str = kv.Value.channel.touch.google_play;
            // Each id is followed by a separator, so for products with ids "a" and "b" the string
            // becomes "a|b|". The ids are in the dictionary's enumeration order.
            productIds = productIds + str + "|";
        }


        // This drops the trailing separator, turning "a|b|" into "a|b". An empty dictionary leaves
        // an empty string, which is still sent to the SDK.
        if (productIds.Length > 0)
        {
            productIds = productIds.Substring(0, productIds.Length - 1);
        }
        if (AppConst.OpenSDK)
        {
            CallSdkFunc("getItemsDetail", productIds);
        }
    }

    public static void PurchaseStart(string productId, string pid)
    {

        if (AppConst.OpenSDK)
        {
            CallSdkFunc("purchaseStart", productId, pid);

        }

    }

    public static void ShowOfferWall()
    {
        if (AppConst.OpenSDK)
        {
            CallSdkFunc("showOfferWall");
        }
    }

    public static void SetLang()
    {
        if (AppConst.OpenSDK)
        {
            CallSdkFunc("setLang", SettingUtil.GetLangulageString());

        }
    }

    public static void GetOfferCount()
    {
        if (AppConst.OpenSDK)
        {
            CallSdkFunc("getOfferCount");
        }
    }





    /// <summary>
    /// Android SDK调用C#的回调函数
    /// </summary>
    /// <param name="json"></param>
    public void SdkCallbackMessage(string json)
    {

        // Every callback shares this envelope: Code is the result, CallbackType picks the handler,
        // and Data is the handler's payload, which some handlers deserialize again as JSON.
        CallbackObject cbObj = JsonUtil.DeserializeJsonToObject<CallbackObject>(json);
        int resultCode = cbObj.Code;
        string resultType = cbObj.CallbackType;
        string resultData = cbObj.Data;
        Debug.Log("----- JAVA调用C#: code = " + resultCode + " ,type = " + resultType);

        // There is no default case, so a callback type not listed here is logged and otherwise
        // ignored.
        switch (resultType)
        {
            case "initSdk":
                OnInitSDKResult(resultCode, resultData);
                break;
            case "login":
                OnLoginResult(resultCode, resultData);
                break;
            case "exitGame":
                OnExitGame(resultCode, resultData);
                break;
            case "loginGoogleGame":
                OnLoginGoogleGame(resultCode, resultData);
                break;
            case "setUserAndLogout":
                OnSetUserAndLogout(resultCode, resultData);
                break;
            case "fetchUserByGoogleGameUser":
                OnFetchUserByGoogleGameUser(resultCode, resultData);
                break;
            case "bindNetworkUser":
                OnBindNetworkUser(resultCode, resultData);
                break;
            case "purchaseStart":

                OnPurchaseStart(resultCode, resultData);
                break;
            case "onAddCurrency":
                OnAddCurrency(resultCode, resultData);
                break;
            case "getItemsDetail":
                OnGetItemsDetail(resultCode, resultData);
                break;
            case "getOfferCount":
                OnGetOfferCount(resultCode, resultData);
                break;
            case "KeyDownBack":
                OnkeyDownBack(resultCode, resultData);
                break;

        }
    }

    /// <summary>
    /// 调用SDK指定Android类的静态方法
    /// </summary>
    /// <param name="apiName"></param>
    /// <param name="args"></param>
    private static void CallSdkFunc(string apiName, params object[] args)
    {

        Debug.Log("----- C#调用JAVA: -- " + apiName);

        Debug.Log("----- C#调用JAVA， 參數個數 ：" + args.Length);
        // A fresh Java class handle is created for each call, and the using block disposes it
        // right after the static call.
        using (AndroidJavaClass obj = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            // Calls the Java static method named apiName with the boxed arguments. The name and
            // the argument count and types must match a static method on that class.
            obj.CallStatic(apiName, args);
        }
    }



    private void OnInitSDKResult(int code, string msg)
    {
        //初始化成功
        if (code == SdkConst.SUCCESS)
        {
            // On success, LoadingProxy is told the SDK is ready. A failed init shows nothing and
            // does not call the proxy.
            LoadingProxy loadingProxy = AppFacade.Instance.RetrieveProxy(LoadingProxy.NAME) as LoadingProxy;
            if (loadingProxy != null)
            {
                loadingProxy.SdkInitCallback();
            }
        }
    }

    private void OnLoginResult(int code, string msg)
    {
        // The result code is not checked here: whatever the data deserializes to is handed to
        // LoadingProxy, which decides how to treat it.
        SdkLoginInfo loginInfo = JsonUtil.DeserializeJsonToObject<SdkLoginInfo>(msg);
        LoadingProxy loadingProxy = AppFacade.Instance.RetrieveProxy(LoadingProxy.NAME) as LoadingProxy;
        if (loadingProxy != null)
        {
            loadingProxy.SdkLoginCallback(loginInfo);
        }
    }



    public static void OnLoginGoogleGame(int code, string msg)
    {

        if (code == SdkConst.SUCCESS)
        {
            Debug.Log("登錄Google Game 成功！");
            string msg_prefix = "登錄Google Game 成功！";
            TipsNoticeView.getInstance.ShowTips(msg_prefix);

        }
        else
        {
            Debug.Log("登錄Google Game 失敗！");
            string msg_prefix = "登錄Google Game 失敗！";
            TipsNoticeView.getInstance.ShowTips(msg_prefix);
        }


    }


    /// <summary>
    /// After a successful switch, the new user is stored on UserProxy and the settings view is
    /// notified. The game then restarts after a delay.
    /// </summary>
    public static void OnSetUserAndLogout(int code, string msg)
    {

        if (code == SdkConst.SUCCESS)
        {
            TouchUser userinfo = JsonUtil.DeserializeJsonToObject<TouchUser>(msg);

            string msg_prefix = "綁定賬號成功！";
            TipsNoticeView.getInstance.ShowTips(msg_prefix);



            UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;

            if (userProxy != null)
            {
                userProxy.SdkInfo.touchUser = userinfo;

                AppFacade.Instance.SendNotification(NotiConst.VIEW_SETTING_BIND_NET_USER, userinfo);


            }


            //账号绑定成功
            Sequence s = DOTween.Sequence();
            // The restart waits 3 seconds, and the success tip is on screen during that time. The
            // restart runs even when UserProxy could not be found.
            s.AppendInterval(3f);
            s.OnComplete(delegate
            {
                MgrHelper.GameMgr.RestartGame();
            });

        }
        else
        {
            string msg_prefix = "綁定賬號失敗！";
            TipsNoticeView.getInstance.ShowTips(msg_prefix);
        }

    }


    public static void OnFetchUserByGoogleGameUser(int code, string msg)
    {

        // A successful fetch has three outcomes. If flag is false, it is reported as a network
        // failure. If a game user already exists for this account, the player is offered a switch
        // to it. Otherwise the account is bound to the current user, with a confirmation first
        // only when the current user already has a googleId.
        if (code == SdkConst.SUCCESS)
        {

            SdkUser sd = JsonUtil.DeserializeJsonToObject<SdkUser>(msg);

            if (sd.flag == false)
            {
                string str1 = "網絡出現問題。綁定賬號失敗！";
                TipsNoticeView.getInstance.ShowTips(str1);
                return;
            }


            if (sd.touchUser != null)
            {

                MessageBoxCallback cb = new MessageBoxCallback();

                cb.content = "檢測到該賬號已存在遊戲數據，是否使用該賬號登入遊戲？";
                // The left button only closes the dialog. The right button switches to the found
                // account through SetUserAndLogout, which later leads to OnSetUserAndLogout and a
                // restart.
                cb.leftBtnCb = () =>
                {
                };

                cb.rightBtnCb = () =>
                {
                    SetUserAndLogout(sd.touchUser);
                };

                UIView.ShowUI<MessageBoxView>(cb);

            }
            else
            {
                UserProxy userproxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;

                if (userproxy != null)
                {

                    if (userproxy.SdkInfo.touchUser.googleId != null)
                    {
                        MessageBoxCallback cb = new MessageBoxCallback();

                        cb.content = "你已經綁定了賬號，是否更換綁定到另一個賬號？";
                        cb.leftBtnCb = () =>
                        {
                        };

                        cb.rightBtnCb = () =>
                        {
                            BindNetworkUser(sd.googleUser);
                        };

                        UIView.ShowUI<MessageBoxView>(cb);
                    }
                    else
                    {
                        BindNetworkUser(sd.googleUser);
                    }



                }


            }
        }
        else
        {
            string msg_prefix = "綁定賬號失敗！";
            TipsNoticeView.getInstance.ShowTips(msg_prefix);

        }



    }


    /// <summary>
    /// Unlike OnSetUserAndLogout, a successful bind keeps the current session. It only updates the
    /// stored user and notifies the settings view, with no restart.
    /// </summary>
    public static void OnBindNetworkUser(int code, string msg)
    {

        if (code == SdkConst.SUCCESS)
        {
            TouchUser userinfo = JsonUtil.DeserializeJsonToObject<TouchUser>(msg);


            string msg_prefix = "綁定賬號成功！";
            TipsNoticeView.getInstance.ShowTips(msg_prefix);

            UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
            if (userProxy != null)
            {
                userProxy.SdkInfo.touchUser = userinfo;
            }

            AppFacade.Instance.SendNotification(NotiConst.VIEW_SETTING_BIND_NET_USER, userinfo); //設置界面圖標切換用

        }
        else
        {

            string msg_prefix = "綁定賬號失敗！";
            TipsNoticeView.getInstance.ShowTips(msg_prefix);

        }
    }


    /// <summary>
    /// 退出游戏结果
    /// </summary>
    /// <param name="code"></param>
    /// <param name="msg"></param>
    private void OnExitGame(int code, string msg)
    {
        // A failed exit callback shows nothing. On success the player confirms in a dialog, and
        // only the right button logs out of the SDK before quitting.
        if (code == SdkConst.SUCCESS)
        {

            MessageBoxTitleCallback cb = new MessageBoxTitleCallback();
            cb.title = "退出遊戏";
            cb.content = "請問是否退出遊戲？";

            cb.leftBtnCb = () =>
            {
            };

            cb.rightBtnCb = () =>
            {
                if (code == SdkConst.SUCCESS)
                {
                    DoLogout();
                    Application.Quit();
                }
            };

            UIView.ShowUI<MessageBoxViewWithTitle>(cb);
        }
    }

    /// <summary>
    /// 支付回调
    /// </summary>
    /// <param name="code"></param>
    /// <param name="msg"></param>
    private void OnPurchaseStart(int code, string msg)
    {

        if (code == SdkConst.SUCCESS)
        {

            // Data is a second JSON object. Its result tells whether the payment went through, and
            // its pid identifies the purchase for delivery.
            SdkPurchaseComplete purchaseDetail = JsonUtil.DeserializeJsonToObject<SdkPurchaseComplete>(msg);

            if (purchaseDetail.result == true)
            {
                //服务器发货
                StoreProxy storeProxy = AppFacade.Instance.RetrieveProxy(StoreProxy.NAME) as StoreProxy;
                // The pid must be numeric text: a value like "12" is sent as 12, while non-numeric
                // text makes int.Parse throw before delivery is requested.
                storeProxy.SendPurchaseComplete(int.Parse(purchaseDetail.pid));

            }
            else
            {
                //支付结果为失败，或者支付结果未知.
                string msgtips = "儲值失敗。";
                TipsNoticeView.getInstance.ShowTips(msgtips);
            }

        }
        else
        {
            string msgtips = "儲值出現異常。";
            TipsNoticeView.getInstance.ShowTips(msgtips);
        }


    }

    /// <summary>
    /// 添加道具回調
    /// </summary>
    /// <param name="code"></param>
    /// <param name="msg"></param>
    private void OnAddCurrency(int code, string msg)
    {
        if (code == SdkConst.SUCCESS)
        {
            UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
            // On success the user's important info is requested again so currency shown in the
            // game can refresh, and the item sound plays.
            userProxy.SendMeImportantInfo();

            MgrHelper.SoundMgr.PlayGetItem();
        }
    }

    /// <summary>
    /// 获得商品信息
    /// </summary>
    /// <param name="code"></param>
    /// <param name="msg"></param>
    public void OnGetItemsDetail(int code, string msg)
    {
        if (code == SdkConst.SUCCESS)
        {
            // Removes the last two characters of the reply before splitting. For example,
            // "1.99|2.99xy" becomes "1.99|2.99", which yields the entries "1.99" and "2.99". A
            // reply shorter than two characters makes Substring throw.
            string str = msg.Substring(0, msg.Length - 1);

            str = str.Substring(0, str.Length - 1);

            StoreProxy storeProxy = AppFacade.Instance.RetrieveProxy(StoreProxy.NAME) as StoreProxy;

            List<string> list = new List<string>();

            foreach (string tmp in str.Split('|'))
            {
                Debug.Log("------ tmp" + tmp);
                list.Add(tmp);
            }
            // The old list is emptied before being replaced, so any other holder of that old list
            // reference also sees it empty.
            storeProxy.Price.Clear();
            storeProxy.Price =  list;


        }



    }

    public void OnGetOfferCount(int code, string msg)
    {
        // A failure code is ignored, and on success msg must be integer text or int.Parse throws.
        // The count goes to the hall view as the offer number.
        if (code != SdkConst.SUCCESS)
        {
            return;
        }
        int count = int.Parse(msg);
        AppFacade.Instance.SendNotification(NotiConst.VIEW_HALL_OFFER_NUM, count);
    }

    /// <summary>
    /// The back-key callback is accepted but does nothing, so the dispatch in SdkCallbackMessage
    /// simply ends here.
    /// </summary>
    public void OnkeyDownBack(int code, string msg)
    { 
    }




}
