/// <summary>
/// Keeps the auto-play and high-level-AI flags for the session and sends CD-key redemptions to the
/// hall server. The response handler refreshes user data and notifies the hall and boon views.
/// </summary>
public class SettingProxy : Proxy
{
    public new static string NAME = "SettingProxy";

    private bool m_openAutoPlay;
    private bool m_highLevelAI;

    #region
    public SettingProxy() : base(NAME)
    {
        // IsOpenAutoPlay starts false; IsHighLevelAI is left at the bool default, also false.
        IsOpenAutoPlay = false;
    }

    /// <summary>
    /// 兑换cdkey奖励
    /// </summary>
    /// <param name="cdkey"></param>
    public void SendCDKeyReward(string cdkey)
    {
        var sendInfo = new CDKeyRewardReq();
        sendInfo.code = cdkey;
        // The callback asks UserProxy to refetch user info, then puts ItemUtil's reward summary
        // into the localized tip text in place of {0}, and finally tells the hall, boon-count and
        // boon CD-key views to refresh.
        NetHelper.Instance.Send<CDKeyRewardRes>(enServerType.Hall, "codeRedeem", sendInfo, res =>
        {
            var userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
            userProxy.SendMeImportantInfo();
            var msg = StringUtil.GetI18nText("txt_reward_obtain_tips");
            msg = string.Format(msg, ItemUtil.GetRewardTips(res.result));
            TipsNoticeView.getInstance.ShowTips(msg);
            AppFacade.Instance.SendNotification("ui_VIEW_HALL_UPDATE_INFO");
            AppFacade.Instance.SendNotification("ui_view_boon_tips_num");
            AppFacade.Instance.SendNotification("view_boon_set_data_cd_key");
        });
    }

    #endregion
    public bool IsOpenAutoPlay
    {
        get { return m_openAutoPlay; }
        set { m_openAutoPlay = value; }
    }

    public bool IsHighLevelAI
    {
        get { return m_highLevelAI; }
        set { m_highLevelAI = value; }
    }

}
