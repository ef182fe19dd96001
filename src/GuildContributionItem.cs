/*
 * Draws one contribution package row. GuildContributionView creates it, sets Cfg and Package, and
 * calls SetData. SetData first finds the child widgets, then fills them. The texts come from
 * SocialUtil values computed from the package and the config. The button sends the package and
 * config pair as view_guild_send_contribute_req, which GuildContributionMediator passes to
 * GuildProxy. Gem packages 3 and 4 stay locked below VIP level 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildContributionItem : MonoBehaviour
{
    private GuildCfgContributionPackageVo m_package;
    private GuildBaseCfgVo m_cfg;

    private Button m_contributionBtn;
    private Text m_contributionBtnTxt;
    private Text m_title;
    private Image m_icon;
    private Text m_money;
    private Text m_contribution;
    private Text m_costCoin;

    public GuildCfgContributionPackageVo Package
    {
        get
        {
            return m_package;
        }

        set
        {
            m_package = value;
        }
    }

    public GuildBaseCfgVo Cfg
    {
        get
        {
            return m_cfg;
        }

        set
        {
            m_cfg = value;
        }
    }

    /// <summary>
    /// InitView must run before SetValue, because SetValue reads the widget fields that InitView
    /// sets.
    /// </summary>
    public void SetData()
    {
        InitView();
        SetValue();
    }

    /// <summary>
    /// Unlike the other row views, this looks up every widget on each call and does not cache them.
    /// </summary>
    public void InitView()
    {
        m_contributionBtn = GoHelper.Get<Button>(transform, "btn_expend");
        m_contributionBtnTxt = GoHelper.Get<Text>(transform, "txt_expend_btn");

        m_title = GoHelper.Get<Text>(transform, "txt_title");
        m_icon = GoHelper.Get<Image>(transform, "img_coin_icon");
        m_money = GoHelper.Get<Text>(transform, "txt_fund_add");
        m_contribution = GoHelper.Get<Text>(transform, "txt_contribute");
        m_costCoin = GoHelper.Get<Text>(transform, "txt_expend");
    }

    public void SetValue()
    {
        if (m_contributionBtn != null && m_contributionBtnTxt != null)
        {
            // Tracks whether the lock branch ran, so the button is enabled only when the package
            // is not locked. For example, a gem package 3 at VIP level 3 stays disabled, while
            // package 2 at any level is enabled.
            bool vipLocked = false;
            if (ItemUtil.IsGem(m_package.type, m_package.type_id))
            {
                if (m_package.package == 3 || m_package.package == 4)
                {
                    int vipLeve = SignInUtil.GetVipLeve();
                    if (vipLeve < 4)
                    {
                        // VIP4开放
                        m_contributionBtn.interactable = false;
                        m_contributionBtnTxt.text = "VIP4开放";
                        vipLocked = true;
                    }
                }
            }
            if (!vipLocked)
            {
                m_contributionBtn.interactable = true;
            }
            m_contributionBtn.onClick.AddListener(() =>
            {
                // The pair is built when the click happens, so it carries the package and config
                // assigned at that time.
                var kp = new System.Collections.Generic.KeyValuePair<GuildCfgContributionPackageVo, GuildBaseCfgVo>(m_package, m_cfg);
                AppFacade.Instance.SendNotification("view_guild_send_contribute_req", kp);
            });
        }

        if (m_title.text != null)
        {
            m_title.text = SocialUtil.GetGuildContributeTitle(m_package.package);
        }

        if (m_icon != null)
        {
            string path = SocialUtil.GetGuildContributeIcon(m_package.package);
            m_icon.sprite = PathUtil.GetItemIcon(path);
        }

        if (m_money != null)
        {
            // Guild fund gain for this package as SocialUtil computes it from the package and the
            // config.
            int value = SocialUtil.GetContributionGuildCoin(m_package, m_cfg);
            string coinStr = string.Format("公会资金  <color=#64f217>+{0}</color>", value);
            m_money.text = coinStr;
        }

        if (m_contribution != null)
        {
            int value = SocialUtil.GetContributionValue(m_package, m_cfg);
            string coinStr = string.Format("贡献值  <color=#64f217>+{0}</color>", value);
            m_contribution.text = coinStr;
        }

        if (m_costCoin != null)
        {
            // The coin label is the default, so a package that is neither gem nor coin still shows
            // the coin wording.
            string typeStr = "金幣";
            if (ItemUtil.IsGem(m_package.type, m_package.type_id))
            {
                typeStr = "寶石";
            }
            else if (ItemUtil.IsCoin(m_package.type, m_package.type_id))
            {
                typeStr = "金幣";
            }
            string msg = string.Format("需要消耗{0}{1}", typeStr, m_package.quantity);
            m_costCoin.text = msg;
        }
    }

    void VipOpen()
    {

    }
}
