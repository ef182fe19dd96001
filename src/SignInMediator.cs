/*
 * Routes sign-in notifications between SignInView, SignInProxy and ConfigProxy. Opening the view
 * rebuilds the grid from the config and the proxy's cached status. An info request goes to the
 * server, and its reply rebuilds the grid with the fresh status. A sign-in tap is forwarded unless
 * the cached status already says signed, and the sign-in reply shows the reward tip, requests
 * fresh info and closes the view.
 */
using System.Collections.Generic;
using UnityEngine;

public class SignInMediator : Mediator
{
    public new const string NAME = "SignInMediator";

    #region
    public SignInMediator(SignInView mainView) : base(NAME, mainView)
    {

    }
    private SignInView View
    {
        get { return (SignInView)ViewComponent; }
    }
    #endregion
    #region 重写函数

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> lst = new List<string>();
        lst.Add("view_sign_in_init");
        lst.Add("view_send_sign_in_info");
        lst.Add("view_send_sign_in_info_res");
        lst.Add("view_send_sign_in_sign_in");
        lst.Add("view_send_sign_in_sign_in_res");
        return lst;
    }

    public override void HandleNotification(INotification noti)
    {
        switch (noti.Name)
        {
            case "view_sign_in_init":
                this.InitView();
                break;

            case "view_send_sign_in_info":
                this.SendSignInfo();
                break;

            case "view_send_sign_in_info_res":
                this.SendSignInfoRes((SignInInfoResult)noti.Body);
                break;

            case "view_send_sign_in_sign_in":
                this.SendSignSignIn((SignInCfgVo)noti.Body);
                break;

            case "view_send_sign_in_sign_in_res":
                this.SendSignSignInRes((SignInSignInResult)noti.Body);
                break;
        }
    }

    #endregion

    #region 私有/保护方法
    /// <summary>
    /// 显示视图 或者 刷新视图
    /// </summary>
    /// <returns></returns>
    private void InitView()
    {
        var configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        var signInProxy = AppFacade.Instance.RetrieveProxy(SignInProxy.NAME) as SignInProxy;
        if (configProxy != null && signInProxy != null)
        {
            // initData refreshes the proxy's copy of the config first. The grid then uses the
            // cached Info, which is whatever the last info reply or OnRecv stored.
            signInProxy.initData();
            this.View.SetValue_List(configProxy.Cfg.Sign_in.list, signInProxy.Info);
        }
    }

    private void SendSignInfo()
    {
        var signInProxy = AppFacade.Instance.RetrieveProxy(SignInProxy.NAME) as SignInProxy;
        if (signInProxy != null)
        {
            signInProxy.SendSignInInfo();
        }
    }

    private void SendSignInfoRes(SignInInfoResult vo)
    {
        var configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        if (configProxy != null)
        {
            this.View.SetValue_List(configProxy.Cfg.Sign_in.list, vo);
        }
    }

    private void SendSignSignIn(SignInCfgVo vo)
    {
        var signInProxy = AppFacade.Instance.RetrieveProxy(SignInProxy.NAME) as SignInProxy;
        // The cached flag stops a second request for a day that is already signed.
        if (signInProxy.Info.signed)
        {
            return;
        }

        if (signInProxy != null)
        {
            signInProxy.SendSignInSignIn(vo);
        }
    }

    private void SendSignSignInRes(SignInSignInResult vo)
    {
        // The tip joins the signed day with ItemUtil's reward summary; a day-2 reply, for example,
        // puts 2 into the success text before the reward list.
        string msg = "第" + vo.day + "天簽到成功！獲得";
        msg += ItemUtil.GetRewardTips(vo.reward);
        TipsNoticeView.getInstance.ShowTips(msg);
        // Fetching info again updates the proxy's cache and, through the info reply, redraws the
        // grid.
        SendSignInfo();
        this.View.Hide();
    }
    #endregion
}
