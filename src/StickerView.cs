/*
 * Drives the main sticker collection screen. The constructor registers the commands that attach
 * and detach its mediator. Awake sends the attach notification and caches the list, bars and cost
 * labels. Active then asks for initial data and for the list. The public methods are the calls
 * that data comes back through: collection progress, list items, draw costs and draw effects.
 */
using UnityEngine;
using UnityEngine.UI;

public class StickerView : UIView
{
    Transform m_stickerList;
    Text m_allBarValue;
    Image m_allBar;

    Text m_costGem;
    Text m_costCoin;

    Button m_draw;
    GameObject m_drawEffect;
    GameObject m_drawGemBtnEffect;

    int m_drawCostGem;
    int m_drawCostCoin;

    /// <summary>
    /// HideOther mode means opening this screen hides other views.
    /// </summary>
    public StickerView()
        : base(UIType.Normal, UIMode.HideOther, UICollider.Normal)
    {
        uiPath = PathUtil.GetHallUIPath("UISticker");

        AppFacade.Instance.RegisterCommand("command_sticker", typeof(StickerViewCommand));
        AppFacade.Instance.RegisterCommand("command_close_sticker", typeof(StickerViewCloseCommand));
    }

    public void SetMeQuantity(int owner, int all)
    {
        if (m_allBar != null)
        {
            // Owned over total, so 12 of 40 fills 0.3. A total of zero makes the float division
            // give infinity or NaN rather than throw.
            m_allBar.fillAmount = (float)owner / all;
        }

        if (m_allBarValue != null)
        {
            m_allBarValue.text = string.Format("已收集表情：{0} / {1}", owner, all);
        }
    }

    public void ClearItems()
    {
        GoHelper.ClearChild(m_stickerList);
    }

    /// <summary>
    /// Null inputs are only logged. The item is still created and given whatever was passed.
    /// </summary>
    public void ShowItem(StickerInfoVo info, StickerCfgVo cfg)
    {
        if (info == null)
            Debug.Log("info");

        if (cfg == null)
            Debug.Log("cfg");

        CreateItem(info, cfg);
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        AppFacade.Instance.SendNotification("command_sticker", this);

        m_stickerList = GoHelper.Get<Transform>(transform, "sticker_content");
        m_allBar = GoHelper.Get<Image>(transform, "all_sticker_bar");
        m_allBarValue = GoHelper.Get<Text>(transform, "all_sticker_bar_value");
        m_costCoin = GoHelper.Get<Text>(transform, "txt_const_coin");
        m_costGem = GoHelper.Get<Text>(transform, "txt_const_gem");

        Button draw = GoHelper.Get<Button>(transform, "btn_draw");
        // The draw button opens the draw view directly, without a notification.
        draw.onClick.AddListener(() => {
            UIView.ShowUI<StickerDrawView>();
        });

        m_drawEffect = GoHelper.GetGo(transform, "sticker_draw_effect");
    }

    public override void Active()
    {
        base.Active();
        // Init is sent before the list update, so the mediator can prepare its state before items
        // are built.
        AppFacade.Instance.SendNotification("view_sticker_init");
        AppFacade.Instance.SendNotification("view_sticker_update_list");
    }

    public override void Refresh()
    {
        base.Refresh();
    }

    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// Creates one list entry per call. It attaches a new item view to the entry and hands that
    /// view the sticker data.
    /// </summary>
    void CreateItem(StickerInfoVo info, StickerCfgVo cfg)
    {
        GameObject go = PathUtil.GetHallItem("item_sticker");
        go.transform.SetParent(m_stickerList);
        // SetParent keeps the world transform by default, so the local scale is reset to avoid
        // inheriting a different size from the list.
        go.transform.localScale = Vector3.one;
        StickerItemView item = go.AddComponent<StickerItemView>();
        item.SetData(info, cfg);
    }


    /// <summary>
    /// Labels update only when found, but the stored costs are always kept, even when the labels
    /// are missing.
    /// </summary>
    public void SetDrawConst(int coin, int gem)
    {
        if(null != m_costCoin)
        {
            this.m_costCoin.text = coin.ToString();
        }

        if(null != m_costGem)
        {
            this.m_costGem.text = gem.ToString();
        }

        this.m_drawCostCoin = coin;
        this.m_drawCostGem = gem;
    }

    public void ShowDrawEffect()
    {
        m_drawEffect.SetActive(true);
    }

    /// <summary>
    /// The effect shows at 30 gems or more, so 30 shows it and 29 hides it. A missing effect object
    /// is skipped.
    /// </summary>
    public void ShowGemBtnEffect(int gem)
    {
        if(null != m_drawGemBtnEffect)
        {
            if(gem >= 30)
            {
                m_drawGemBtnEffect.SetActive(true);
            }
            else
            {
                m_drawGemBtnEffect.SetActive(false);
            }
        }
    }
}
