/*
 * Contribution popup that lists one GuildContributionItem per configured package, with a guild
 * fund bar and the user's total contribution. Awake finds the widgets and sends the open command.
 * Active asks the mediator to init, and the mediator then calls SetValue_InitView and
 * SetValue_MoneyDeclaration. Popup and fade animations share the m_playing flag, so one cannot
 * start while the other plays.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GuildContributionView : UIView
{
    private Transform m_list;
    private Text m_myContribution;
    private Text m_coinValue;
    private Image m_coinBar;

    public GuildContributionView() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = PathUtil.GetHallUIPath("UIGuildContribute");
        AppFacade.Instance.RegisterCommand("command_guild_contribute", typeof(GuildContributionViewCommand));
        AppFacade.Instance.RegisterCommand("command_close_guild_contribute", typeof(GuildContributionViewCloseCommand));
    }

    /// <summary>
    /// Each widget is checked for null, so this can be called before Awake has found them without
    /// throwing.
    /// </summary>
    public void SetValue_MoneyDeclaration(int curGuildCoin, int maxGuildCoin, int contribution)
    {
        if (m_myContribution != null)
        {
            string coinStr = string.Format("我的贡献：<color=#64f217>{0}</color>", contribution);
            m_myContribution.text = coinStr;
        }

        if (m_coinValue != null)
        {
            m_coinValue.text = string.Format("{0}/{1}", curGuildCoin, maxGuildCoin);
        }
        if (m_coinBar != null)
        {
            // The float cast avoids integer division; for example, 1050 of 2000 gives a fill of
            // 0.525.
            m_coinBar.fillAmount = curGuildCoin / (float)maxGuildCoin;
        }
    }

    /// <summary>
    /// Old rows are cleared first, so calling init again rebuilds the list instead of adding to it.
    /// Rows follow the enumeration order of the package list.
    /// </summary>
    public void SetValue_InitView(GuildBaseCfgVo cfg)
    {
        GoHelper.ClearChild(m_list);
        var dic = cfg.contribution_package.list.GetEnumerator();
        while (dic.MoveNext())
        {
            CreateItem_GuildHistory(cfg, dic.Current.Value);
        }
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        AppFacade.Instance.SendNotification("command_guild_contribute", this);
        m_list = GoHelper.Get<Transform>(transform, "sv_contribute");
        m_myContribution = GoHelper.Get<Text>(transform, "txt_contribute_mine");
        m_coinValue = GoHelper.Get<Text>(transform, "txt_coin_value");
        m_coinBar = GoHelper.Get<Image>(transform, "img_coin_bar");
    }

    public override void Active()
    {
        base.Active();
        // The init notification is sent before the animation guard, so the data refreshes on every
        // activation.
        AppFacade.Instance.SendNotification("view_guild_contribute_init");
        if (m_playing)
        {
            return;
        }
        m_playing = true;
        PopupHelper.Popup(transform.Find("node_content"), () =>
        {
            m_playing = false;
        });
    }

    public override void Refresh()
    {
        base.Refresh();
    }

    public override void Hide()
    {
        if (m_playing)
        {
            return;
        }
        m_playing = true;
        // Unlike the request popup, this hide sends no close command after the fade.
        PopupHelper.Fade(transform.Find("node_content"), () =>
        {
            m_playing = false;
            base.Hide();
        });
    }

    void CreateItem_GuildHistory(GuildBaseCfgVo cfg, GuildCfgContributionPackageVo vo)
    {
        var item = PathUtil.GetHallItem("item_guild_contribute");
        // SetParent without a second argument keeps the world transform, so the local scale is
        // reset to one to undo any change from the parent's scale.
        item.transform.SetParent(m_list);
        item.transform.localScale = Vector3.one;
        var comp = item.AddComponent<GuildContributionItem>();
        comp.Cfg = cfg;
        comp.Package = vo;
        comp.SetData();
    }
}
