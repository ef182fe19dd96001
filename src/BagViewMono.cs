/*
 * Concrete bag row types, one for each kind of item. Each overrides CanUse and OnClickUseBtn, and
 * some override the operator text. Usable items either send a use request for one item through
 * OnUseItem, open another UI, or notify the mediator. BagResultView instead draws a reward entry
 * from its own properties rather than Data.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BagMonthCardView : BagItemView
{
    //月卡
    public BagMonthCardView() { }

    public override void OnClickUseBtn()
    {
        Debug.Log("click use btn");
        if (!CanUse())
        {
            TipsNoticeView.getInstance.ShowTips(StringUtil.GetI18nText("text_item_month_card_error"));
            return;
        }

        OnUseItem(1);
    }

    public sealed override bool CanUse()
    {
        UserProxy user = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        // A month card can be used only while the user is not already under one; otherwise the
        // click shows an error tip.
        return !user.IsInMonthCard();
    }

}

public class BagDoubleExpCardView : BagItemView
{
    public BagDoubleExpCardView() { }

    public override void OnClickUseBtn()
    {
        Debug.Log("click use btn");
        if (!CanUse())
        {
            TipsNoticeView.getInstance.ShowTips(StringUtil.GetI18nText("text_item_double_exp_error"));
            return;
        }

        OnUseItem(1);
    }

    public sealed override bool CanUse()
    {
        UserProxy user = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        // Same rule as the month card, checked against the double experience state.
        return !user.InDoubleExpCard();
    }
}
public class BagBoxView : BagItemView
{
    // 箱子
    public BagBoxView() { }

    public override string GetOperatorText()
    {
        return StringUtil.GetI18nText("text_item_oper_open");
    }

    public override void OnClickUseBtn()
    {
        Debug.Log("click use btn");
        if (!CanUse())
        {
            // The tip names the key item, whose numeric type id is turned into a string id for the
            // name lookup.
            int keyId = ItemUtil.GetKeyTypeId(Data.typeId);
            string text = string.Format(StringUtil.GetI18nText("text_item_box_error"), ItemUtil.GetName("" + keyId)); ;
            TipsNoticeView.getInstance.ShowTips(text);
            return;
        }

        // The mediator passes this view on to BagView.showOpenBoxUI.
        AppFacade.Instance.SendNotification("ui_bag_view_open_box_ui", this);
    }

    public sealed override bool CanUse()
    {
        int num = ItemUtil.GetKeyNum(Data.typeId);
        // GetKeyNum is read three ways: a negative value means no key is needed, 0 means the key
        // is missing, and for example 2 means it can be opened.
        if (num < 0) return true; // 不需要钥匙
        return num > 0;// 没有钥匙
    }

}

public class BagNormalView : BagItemView
{
    public BagNormalView() { }

    public override void OnClickUseBtn()
    {
        Debug.Log("click use btn");
        if (!CanUse()) return;

        OnUseItem(1);
    }

    public sealed override bool CanUse()
    {
        return true;
    }
}

public class BagSellView:BagItemView
{
    public BagSellView() { }

    public override string GetOperatorText()
    {
        return "出售";
    }

    public override void OnClickUseBtn()
    {
        KeyValuePair<string, int> info = new KeyValuePair<string, int>(Data.typeId, Data.num);
        // Opens the sell pop-up with the type id and this row's count, which becomes the slider's
        // maximum there.
        UIView.ShowUI<BagItemSellView>(info);
    }

    public sealed override bool CanUse()
    {
        return true;
    }
}

public class BagOtherView : BagItemView
{
    // 其他
    public BagOtherView() { }

    public override string GetOperatorText()
    {
        return string.Empty;
    }

    override protected void Start()
    {
        if (Data == null) return;

        InitView();

        // 没有点击操作
        Button useBtn = GoHelper.Get<Button>(transform, "btn_use");
        // Hidden after InitView has wired it, so other items show no action.
        useBtn.gameObject.SetActive(false);
    }

    public override void OnClickUseBtn()
    {
    }

    public sealed override bool CanUse()
    {
        return true;
    }
}

public class BagResultView : BagItemView
{
    // 结果
    public BagResultView() { }

    public string Name { get; set; }
    public Sprite Icon { get; set; }
    public string Desc { get; set; }
    public int Num { get; set; }
    public enQuality Rarity { get; set; }
    public string Type { get; set; }


    public override string GetOperatorText()
    {
        return string.Empty;
    }

    override protected void Start()
    {
        // InitView is not called because it reads Data; only the name and description labels are
        // looked up here.
        m_name = GoHelper.Get<Text>(transform, "txt_gmk");
        if (!m_name)
        {
            Debug.Log("BagItemView Error, name_text lost : txt_gmk");
        }

        m_desc = GoHelper.Get<Text>(transform, "txt_desc");
        if (!m_desc)
        {
            Debug.Log("BagItemView Error, desc_text lost : txt_desc");
        }


        //--name
        string name = string.Empty;
        // Here any positive Num adds the count, so 1 shows "name×1", unlike the base row, which
        // needs more than 1.
        if (Num > 0)
        {
            name = string.Format("{0}×{1}", Name, Num);
        }
        else
        {
            name = string.Format("{0}", Name);
        }
        setName(name, ItemConst.getColor(Rarity));
        SetBg(Rarity);

        //-- desc
        setDesc(Desc);


        //--icon
        Image icon = GoHelper.Get<Image>(transform, "img_dj_gmk");
        // Title rewards hide the normal icon and show the sprite in the middle title image
        // instead.
        if (Type == "title")
        {
            icon.gameObject.SetActive(false);
            var middleIcon = GoHelper.Find<Image>(transform, "img_item_bg/img_play_title");
            middleIcon.gameObject.SetActive(true);
            middleIcon.sprite = Icon; // title
        }
        icon.sprite = Icon;
    }

    public override void OnClickUseBtn()
    {
    }

    public sealed override bool CanUse()
    {
        return true;
    }

}
