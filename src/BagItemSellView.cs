/*
 * Backs a pop-up where the player picks how many of one bag item to sell. The item's display
 * details and the unit price and owned count come in through SetItemInfo and SetSellInfo. The +/-
 * buttons only move the slider, and the slider's listener calls SetSelectNum, which keeps the
 * count and total price in step. The sell button sends the item's type id with the chosen count as
 * "ui_bag_sell_click". Opening and closing run a popup and a fade animation, guarded by the
 * inherited m_playing flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using PureMVC.Interfaces;
using PureMVC.Patterns;


public class BagItemSellView : UIView
{
    private Text m_itemName;
    private Image m_itemIcon;
    private Image m_itemBg;
    private Text m_price, m_totalPrice;
    private Text m_curNum, m_maxNum;
    private Slider m_slider;
    private Button m_btnAdd, m_btnSub;
    /// <summary>
    /// Unit price that SetSelectNum multiplies by the chosen count to get the total.
    /// </summary>
    private int m_priceValue;
    /// <summary>
    /// m_numMax is the owned count set by SetSellInfo; m_selectNum is the chosen count, which
    /// SetSelectNum clamps to 1..m_numMax.
    /// </summary>
    private int m_numMax, m_selectNum;

	public BagItemSellView() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
	{
        uiPath = PathUtil.GetHallUIPath("UIBagSell");
        // Both commands are registered every time an instance is constructed, so the
        // "ui_bag_sell_view" notification sent from Awake has a handler.
        AppFacade.Instance.RegisterCommand("ui_bag_sell_view", typeof(BagItemSellViewCommand));
        AppFacade.Instance.RegisterCommand("ui_bag_sell_view_remove", typeof(BagItemSellViewRemoveCommand));
	}

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        AppFacade.Instance.SendNotification("ui_bag_sell_view", this);

        m_itemName = GoHelper.Get<Text>(transform, "txt_name");
        m_itemIcon = GoHelper.Get<Image>(transform, "img_icon");
        m_itemBg = GoHelper.Get<Image>(transform, "img_icon_bg");
        m_price = GoHelper.Get<Text>(transform, "txt_price");
        m_totalPrice = GoHelper.Get<Text>(transform, "txt_total_price");
        m_curNum = GoHelper.Get<Text>(transform, "txt_now");
        m_maxNum = GoHelper.Get<Text>(transform, "txt_max");
        m_slider = GoHelper.Get<Slider>(transform, "sli_num");
        m_btnAdd = GoHelper.Get<Button>(transform, "+");
        m_btnSub = GoHelper.Get<Button>(transform, "-");
        // The buttons never touch m_selectNum directly; they set the slider, and its
        // onValueChanged listener calls SetSelectNum. For example, at 3 of a maximum of 3, "+"
        // computes 4, clamps it to 3, and leaves the slider unchanged, so nothing fires.
        m_btnAdd.onClick.AddListener(() =>
        {
            int value = m_selectNum + 1;
            if (value > m_numMax)
                value = m_numMax;
            if (m_slider.value != value)
                m_slider.value = value;
        });
        m_btnSub.onClick.AddListener(() =>
        {
            int value = m_selectNum - 1;
            if (value < 1)
                value = 1;
            if (m_slider.value != value)
                m_slider.value = value;
        });
        var sellBtn = GoHelper.Get<Button>(transform, "btn_sell");
        sellBtn.onClick.AddListener(() =>
        {
            // Disabled so a second click cannot send the sale again; Active turns it back on the
            // next time the pop-up opens.
            sellBtn.interactable = false;
            // data is the (type id, owned count) pair the view was shown with; only the type id is
            // kept, and the chosen count replaces the owned count.
            var itemInfo = (KeyValuePair<string, int>)data;
            string typeId = itemInfo.Key;
            int num = m_selectNum;
            KeyValuePair<string, int> obj = new KeyValuePair<string, int>(typeId, num);
            AppFacade.Instance.SendNotification("ui_bag_sell_click", obj);
            // Clearing the flag first lets Hide start its fade even if the opening popup animation
            // has not finished.
            m_playing = false;
            Hide();
        });
	}
    public override void Active()
    {
        base.Active();
        GoHelper.Get<Button>(transform, "btn_sell").interactable = true;

        // The pair is sent again on every activation, not only on the first one.
        KeyValuePair<string, int> info = (KeyValuePair<string, int>)data;
        AppFacade.Instance.SendNotification("ui_bag_sell_view_init", info);

        // A popup already in progress is not restarted; its completion callback clears the flag.
        if (m_playing) return;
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
        if (m_playing) return;
        m_playing = true;

        // base.Hide runs only after the fade completes, and any further Hide calls before then
        // return early.
        PopupHelper.Fade(transform.Find("node_content"), () =>
        {
            m_playing = false;
			base.Hide();
        });
    }
    public void SetItemInfo(string name, Sprite icon, enQuality quanlity)
    {
        m_itemName.text = name;
        m_itemName.color = ItemConst.getColor(quanlity);
        m_itemIcon.sprite = icon;
        m_itemBg.sprite = ItemUtil.GetColorBg(quanlity);
    }

    public void SetSellInfo(int price, int num)
    {
        m_priceValue = price;
        m_price.text = m_priceValue.ToString();

        m_numMax = num;
        m_maxNum.text = num.ToString();

        // Old listeners are removed before the value and range are reset, so the reset itself does
        // not trigger SetSelectNum with stale values.
        m_slider.onValueChanged.RemoveAllListeners();
        m_slider.value = 1;
        m_selectNum = 1;
	    m_slider.minValue = 1;
        m_slider.maxValue = m_numMax;
        m_slider.wholeNumbers = true;
        m_slider.onValueChanged.AddListener((value) =>
        {
            int selectNum = (int)value;
            if (m_selectNum != selectNum)
                SetSelectNum(selectNum);
        });

    }

    public void SetSelectNum(int num)
    {
        // Clamps to the range 1..m_numMax; with a max of 5, an input of 0 becomes 1 and 9 becomes
        // 5. A total of 4 × 25 shows 100.
        num = Mathf.Min(m_numMax, Mathf.Max(1, num));
        m_selectNum = num;
        m_curNum.text = m_selectNum.ToString();
        int value = m_selectNum * m_priceValue;
        m_totalPrice.text = value.ToString();
    }
}
