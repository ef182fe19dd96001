/*
 * Holds the player's sign-in status and a copy of the sign-in config, and makes the hall calls.
 * Both server replies are forwarded as notifications that SignInMediator handles, and the sign-in
 * reply also asks UserProxy to refresh user data.
 */
using System.Collections.Generic;

public class SignInProxy : Proxy
{
    public new static string NAME = "SignInProxy";


    #region
    public SignInProxy() : base(NAME)
    {
        m_dayComplete = new Dictionary<string, SignInCfgVo>();
    }

    public void OnRecv(SignInInfoResult res)
    {
        this.Info = res;
    }

    public void initData()
    {
        // Clearing first lets initData run on every view open. Add cannot hit a duplicate key,
        // since the source is itself a dictionary with the same keys.
        m_dayComplete.Clear();
        var configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        if (configProxy != null)
        {
            foreach (var it in configProxy.Cfg.Sign_in.list)
            {
                m_dayComplete.Add(it.Key, it.Value);
            }
        }
    }

    /// <summary>
    ///  签到信息
    /// </summary>
    public void SendSignInInfo()
    {
        var sendInfo = new SignInInfoReq();
        NetHelper.Instance.Send<SignInInfoRes>(enServerType.Hall, "signInInfo", sendInfo, res =>
        {
            // Info is replaced before the notifications go out, so handlers that read the proxy
            // see the new status.
            this.Info = res.result;
            AppFacade.Instance.SendNotification("view_send_sign_in_info_res", this.Info);
            AppFacade.Instance.SendNotification("view_boon_set_data_sign");
        });
    }

    /// <summary>
    ///  发送签到
    /// </summary>
    public void SendSignInSignIn(SignInCfgVo vo)
    {
        var sendInfo = new SignInSignInReq();
        sendInfo.day = vo.day;
        NetHelper.Instance.Send<SignInSignInRes>(enServerType.Hall, "signInSignIn", sendInfo, res =>
        {
            var userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
            userProxy.SendMeImportantInfo();        // 刷新用户金币
            AppFacade.Instance.SendNotification("view_send_sign_in_sign_in_res", res.result);
        });
    }
    #endregion
    public SignInInfoResult Info { get; set; }

    public Dictionary<string, SignInCfgVo> m_dayComplete { get; set; }
}
