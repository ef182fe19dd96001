/*
 * Connects the settings popup to the rest of the game through named notifications. SettingView
 * posts names such as a redeem code or a slider change, and HandleNotification routes each one to
 * a private handler. The handlers read UserProxy or SettingProxy and call back into the view,
 * MgrHelper.SoundMgr or SdkManager. SettingViewCommand creates this mediator during
 * SettingView.Awake, so it receives these notifications only after the view has woken.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SettingMediator : Mediator
{
    public new const string NAME = "SettingMediator";
    
    #region 构造函数
    public SettingMediator(SettingView mainView) : base(NAME, mainView)
    {

    }
    /// <summary>
    /// Casts the view handed to the base constructor back to SettingView; it is the one passed to
    /// this mediator's constructor.
    /// </summary>
    private SettingView View
    {
        get { return (SettingView)ViewComponent; }
    }
    #endregion
    #region 重写函数

    public override void OnRegister()
    {
        base.OnRegister();
    }

    /// <summary>
    /// 映射指令
    /// </summary>
    /// <returns></returns>
    public override IList<string> ListNotificationInterests()
    {
        IList<string> lst = new List<string>();
        lst.Add("view_setting_init_view");
        lst.Add("view_setting_code_redeem");
        lst.Add("view_setting_bind_net_user");
        lst.Add("view_setting_open_music");
        lst.Add("view_setting_open_effect");
        lst.Add("view_setting_bind_or_login");
        lst.Add("view_setting_stop_bg_music");
        lst.Add("view_setting_stop_effect");
        return lst;
    }

    /// <summary>
    /// 处理消息
    /// </summary>
    /// <param name="noti"></param>
    public override void HandleNotification(INotification noti)
    {
        // Bodies are cast to the type each sender posts: a string for the redeem code, a bool for
        // the two sound switches and a TouchUser for the bind case.
        switch (noti.Name)
        {
            case "view_setting_init_view":
                OnInitView();
                break;
            case "view_setting_code_redeem":
                OnCodeRedeem((string)noti.Body);
                break;
            case "view_setting_bind_or_login":
                OnBindOrLogin();
                break;
            case "view_setting_bind_net_user":
                InitAccout(noti.Body as TouchUser);
                break;
            case "view_setting_stop_bg_music":
                OnStopBgMusic((bool)noti.Body);
                break;
            case "view_setting_stop_effect":
                OnStopEffect((bool)noti.Body);
                break;
        }
    }

    #endregion


    #region 私有方法
    private void OnInitView()
    {
        var userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        this.InitAccout(userProxy.SdkInfo.touchUser);
        // The redeem and Google buttons are disabled while GameMgr reports the Game state and
        // enabled in any other state.
        if (MgrHelper.GameMgr.State == enGameMgrState.Game)
        {
            this.View.UpdateBtnState(false);
        }
        else
        {
            this.View.UpdateBtnState(true);
        }
    }

    private void InitAccout(TouchUser touchUser)
    {
        var userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        if (userProxy != null)
        {
            // The view needs both the SDK touch user and the UserProxy's UserInfo, because it
            // shows the link status from one and the user id from the other.
            this.View.InitView(touchUser, userProxy.UserInfo);
        }
    }

    private void OnCodeRedeem(string keyCode)
    {
        var proxy = AppFacade.Instance.RetrieveProxy(SettingProxy.NAME) as SettingProxy;
        if (proxy != null)
        {
            Debug.Log("OnCodeRedeem cdkey = " + keyCode);
            proxy.SendCDKeyReward(keyCode);
        }
    }

    private void OnBindOrLogin()
    {
        Debug.Log("----- OnBindOrLogin");

        var userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        if (userProxy != null)
        {
            // When googleId equals string.Empty this starts a Google Play login. Otherwise it
            // shows a message box whose right button switches account and whose left button does
            // nothing.
            if (userProxy.SdkInfo.touchUser.googleId == string.Empty)
                SdkManager.LoginGoogleGame();
            else
            {
                UIView.ShowUI<MessageBoxView>(new MessageBoxCallback()
                {
                    content = "你已經登錄了賬號，是否切換到另一個賬號？",
                    leftBtnCb = () => { },
                    rightBtnCb = () => { SdkManager.SwitchAccount(); }
                });
            }
        }
    }

    private void OnBindNetworkUser(SdkUser sdkUser)
    {
        this.InitAccout(sdkUser.touchUser);
    }

    private void OnStopBgMusic(bool open)
    {
        // true resumes the last background music and false stops it, matching the music slider
        // snapped to 1 or 0.
        if (open)
            MgrHelper.SoundMgr.PlayLastBgMusic();
        else
            MgrHelper.SoundMgr.StopBgMusic();
    }

    private void OnStopEffect(bool open)
    {
        // Only false acts here, stopping sound effects; true leaves the sound manager untouched.
        if (open)
        {
            // not need
        }
        else 
            MgrHelper.SoundMgr.StopEfffect();
    }

    #endregion
}
