/*
 * Drives the VIP popup. Its header shows the player's level, progress toward the next level and a
 * tip. A benefit list shows one reusable row per perk, with arrows to page between levels, and a
 * help table lists every level. The constructor registers the commands, and Awake sends "view_vip"
 * so VipViewCommand registers a VipMediator bound to this view before the widgets are looked up.
 * Button clicks only send notifications ("view_vip_recharge", "view_vip_benefit_lv") and change no
 * state here. The shared m_playing flag keeps the open and close animations from overlapping.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VipView : UIView
{
    private Text m_name;
    private Text m_vipLv;
    private Text m_amount;
    private Slider m_amountFill;
    private Text m_vipHellow;
    private Text m_buy;

    private Text m_benefitTitle;

    private Button m_leftBtn;
    private Button m_rightBtn;

    private Transform m_item;

    private Transform m_help;
    /// <summary>
    /// Set after the first OpenHelpUI so the help rows are built only once and reused on later
    /// opens.
    /// </summary>
    private bool m_helpInited = false;

    /// <summary>
    /// Holds one cloned row per benefit; CreateItem reuses the existing row for a benefit instead
    /// of adding a duplicate, and ClearList empties the map.
    /// </summary>
    private Dictionary<enVipBenefit, Transform> m_itemList = new Dictionary<enVipBenefit, Transform>();

    public VipView() :
        base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        this.uiPath = PathUtil.GetHallUIPath("UIVip");

        // Registered here so the "view_vip" notification sent from Awake has a command to run;
        // "command_close_vip" later removes the mediator by the name "VipMediator".
        AppFacade.Instance.RegisterCommand("view_vip", typeof(VipViewCommand));
        AppFacade.Instance.RegisterCommand("command_close_vip", typeof(VipViewCloseCommand));
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);

        AppFacade.Instance.SendNotification("view_vip", this);

        m_name = GoHelper.Get<Text>(this.transform, "txt_name");
        m_vipLv = GoHelper.Get<Text>(this.transform, "txt_lv_vip");
        m_vipHellow = GoHelper.Get<Text>(this.transform, "txt_current");

        m_amount = GoHelper.Get<Text>(this.transform, "txt_amount");

        m_amountFill = GoHelper.Get<Slider>(transform, "img_plan_bg");
        // Non-interactive so the progress bar is display only and cannot be dragged by the player.
        m_amountFill.interactable = false;

        m_buy = GoHelper.Get<Text>(transform, "txt_buy");
        Button buyBtn = GoHelper.Get<Button>(transform, "btn_buy");
        buyBtn.onClick.AddListener(delegate ()
        {
            AppFacade.Instance.SendNotification("view_vip_recharge");
        });

        m_item = GoHelper.Get<Transform>(this.transform, "item_vip");
        // The template stays hidden; CreateItem clones it and parents each clone beside it.
        m_item.gameObject.SetActive(false);

        m_benefitTitle = GoHelper.Get<Text>(this.transform, "txt_content_title");
        
        m_leftBtn = GoHelper.Get<Button>(this.transform, "btn_left");
        m_rightBtn = GoHelper.Get<Button>(this.transform, "btn_right");
        m_help = GoHelper.Get<Transform>(this.transform, "pan_help");
    }

    public override void Active()
    {
        base.Active();

        AppFacade.Instance.SendNotification("view_vip_center", this);

        // A popup or fade is already running; returning here keeps the two tweens from acting on
        // node_content at once, and the flag is cleared in the completion callback.
        if (m_playing)
        {
            return;
        }
        m_playing = true;
        PopupHelper.Popup(transform.Find("node_content"), delegate ()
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
        // base.Hide runs only in the fade's completion callback, so the panel stays up until the
        // fade ends; while it runs, further Hide calls and Active's popup are skipped.
        PopupHelper.Fade(transform.Find("node_content"), delegate ()
        {
            m_playing = false;
            base.Hide();
        });
    }

    public void SetName(string name)
    {
        if (m_name != null)
        {
            m_name.text = string.Format(StringUtil.GetI18nText("txt_vip_player_name"), name);
        }
    }

    public void SetVipInfo(int vipLv, int amount, int upgradeValue)
    {
        m_vipLv.text = "VIP" + vipLv;
        m_amount.text = string.Format("{0}/{1}", amount, upgradeValue);
        // The fill ratio is clamped to [0, 1]: amount 300 of 1000 gives 0.3, and 1500 of 1000 is
        // capped at 1 so the bar never overfills.
        float rate = Mathf.Max(Mathf.Min(amount * 1.0f / upgradeValue, 1), 0);
        m_amountFill.value = rate;

        // Three tip states: the threshold is reached, it is not reached with a VIP level above 0,
        // or the level is 0, where the greeting takes no level argument.
        if (amount >= upgradeValue)
        {
            m_buy.text = StringUtil.GetI18nText("text_vip_gem_tips_2");
            m_vipHellow.text = string.Format(StringUtil.GetI18nText("txt_vip_hellow_friendly"), vipLv);
        }
        else
        {
            if (vipLv > 0)
            {
                m_buy.text = StringUtil.GetI18nText("text_vip_gem_tips_1");
                m_vipHellow.text = string.Format(StringUtil.GetI18nText("txt_vip_hellow_friendly"), vipLv);
            }
            else
            {
                m_buy.text = StringUtil.GetI18nText("text_vip_gem_tips_0");
                m_vipHellow.text = StringUtil.GetI18nText("txt_vip_hellow");
            }
        }
    }

    public void ClearList()
    {
        foreach(var itemPair in m_itemList)
        {
            Transform item = itemPair.Value;
            // Detached first because Object.Destroy takes effect at the end of the frame, so the
            // rows leave the layout immediately.
            item.SetParent(null);
            Object.Destroy(item.gameObject);
        }
        m_itemList.Clear();
    }

    public void SetBenefitInfo(int vipLevel, bool bMaxLevel)
    {
        if (m_benefitTitle != null)
        {
            m_benefitTitle.text = string.Format(StringUtil.GetI18nText("txt_vip_benefit_title"), vipLevel);
        }

        // Listeners are replaced on every call so each arrow captures the current vipLevel; only
        // adding them would also fire the handlers holding earlier levels.
        m_leftBtn.onClick.RemoveAllListeners();
        m_leftBtn.onClick.AddListener(delegate ()
        {
            AppFacade.Instance.SendNotification("view_vip_benefit_lv", vipLevel - 1);
        });
        m_rightBtn.onClick.RemoveAllListeners();
        m_rightBtn.onClick.AddListener(delegate ()
        {
            AppFacade.Instance.SendNotification("view_vip_benefit_lv", vipLevel + 1);
        });

        // The left arrow is hidden at level 1 or below, so paging down stops at level 1; the right
        // arrow is hidden at the last level.
        m_leftBtn.gameObject.SetActive((vipLevel > 1) ? true : false);
        m_rightBtn.gameObject.SetActive((bMaxLevel) ? false : true);
    }

    public void CreateItem(enVipBenefit benefit, Sprite icon, string name, string content, bool bActive)
    {
        Transform item = null;
        // Reusing the row keyed by benefit lets the same benefit be redrawn for another level
        // without adding rows.
        if (m_itemList.ContainsKey(benefit))
        {
            item = m_itemList[benefit];
        }
        else
        {
            item = Object.Instantiate(m_item);
            item.gameObject.SetActive(true);
            item.SetParent(m_item.parent);
            item.localScale = Vector3.one;
            m_itemList.Add(benefit, item);
        }
        VipItemView itemView = item.GetComponent<VipItemView>();
        // A clone of the template may lack a VipItemView, so one is added on first use.
        if (itemView == null)
        {
            itemView = GoHelper.Add<VipItemView>(item);
        }
        itemView.Benefit = benefit;
        itemView.Title = name;
        itemView.Content = content;
        itemView.Icon = icon;
        itemView.IsActive = bActive;

        // Called after every property is set, so InitView draws the complete state.
        itemView.InitView();
    }

    public void OpenHelpUI(Dictionary<int, VipHelpCfgVo> helpDesc)
    {
        m_help.gameObject.SetActive(true);

        Button closeBtn = GoHelper.Get<Button>(m_help, "btn_help_close");
        // The close listener is replaced on each open so repeated opens do not stack fade
        // handlers.
        closeBtn.onClick.RemoveAllListeners();
        closeBtn.onClick.AddListener(delegate ()
        {
            PopupHelper.Fade(m_help.Find("node_content"), delegate ()
            {
                m_help.gameObject.SetActive(false);
            });
        });

        // Rows are built only on the first call; later calls ignore helpDesc and show the rows
        // already made.
        if (m_helpInited == false)
        {
            Transform item = GoHelper.Get<Transform>(m_help, "help_item");
            item.gameObject.SetActive(false);
            foreach (KeyValuePair<int, VipHelpCfgVo> kvp in helpDesc)
            {
                VipHelpCfgVo vo = kvp.Value;
                Transform helpItem = Object.Instantiate(item);

                Text txt_vip_state = GoHelper.Get<Text>(helpItem, "txt_vip_state");
                txt_vip_state.text = string.Format("VIP{0}", vo.vip_level);

                Text txt_amount_gem = GoHelper.Get<Text>(helpItem, "txt_amount_gem");
                txt_amount_gem.text = vo.gem;

                Text txt_gift_state = GoHelper.Get<Text>(helpItem, "txt_gift_state");
                txt_gift_state.text = vo.gift_reward;
                // gift_desc_color holds an enColor number as text; int.Parse throws
                // FormatException if it is not an integer.
                txt_gift_state.color = ColorUtil.GetColor((enColor)int.Parse(vo.gift_desc_color));

                Text txt_add_state = GoHelper.Get<Text>(helpItem, "txt_add_state");
                txt_add_state.text = vo.benefit;

                helpItem.gameObject.SetActive(true);
                helpItem.SetParent(item.parent);
                helpItem.localScale = Vector3.one;
            }
        }
        m_helpInited = true;

        PopupHelper.Popup(m_help.Find("node_content"), null);
    }
}

/// <summary>
/// Runs on "view_vip" with the VipView as the body and registers a VipMediator around it; a body of
/// any other type reaches the mediator as null through the as cast.
/// </summary>
public class VipViewCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        Debug.Log("Command----->VipViewCommand.Execute()");
        var body = notification.Body as VipView;
        AppFacade.Instance.RegisterMediator(new VipMediator(body));
    }
}

/// <summary>
/// Runs on "command_close_vip" and removes the mediator registered under the name "VipMediator".
/// </summary>
public class VipViewCloseCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        Debug.Log("Command----->VipViewCloseCommand.Execute()");
        AppFacade.Instance.RemoveMediator("VipMediator");
    }
}
