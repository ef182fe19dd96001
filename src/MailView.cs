/*
 * Drives the mail popup. Two scroll lists split mails into read and unread, a content panel shows
 * one opened mail with its attachment icons, and an empty hint covers a list with no children.
 * Data comes in through the public UpdateData_, Clear and CheckEmptyTips methods, and user actions
 * go out as facade notifications carrying the selected mail. Active clears both lists and sends
 * view_mail_init so they can be rebuilt, and m_playing keeps the popup and fade animations from
 * overlapping.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class MailView : UIView
{
    Transform m_emptyTips;

    Text m_hint;

    Transform m_unreadItemList;
    Transform m_readItemList;

    GameObject m_mailContent;
    Text m_conOpenTime;
    Text m_conTile;
    Text m_conContent;

    Transform m_conItemList;
    Button m_getAttachments;

    Toggle m_read;
    Toggle m_unread;

    MailVo m_curVo;

    public MailView()
        : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = PathUtil.GetHallUIPath("UIMail");
        // Registering the command here lets the command_mail notification sent from Awake reach
        // MailViewCommand with this view as its body.
        AppFacade.Instance.RegisterCommand("command_mail", typeof(MailViewCommand));
    }

    public void UpdateData_UpdateToggle(bool showRead)
    {
        // Invoking onValueChanged by hand runs the listeners even when isOn did not change. The
        // read listener ignores false, so the net effect is a tab change to the unread tab.
        m_read.isOn = false;
        m_read.onValueChanged.Invoke(m_read.isOn);

        m_unread.isOn = true;
        m_unread.onValueChanged.Invoke(m_unread.isOn);
    }

    public void UpdateData_MailList(MailVo vo)
    {
        CreateItem(vo);
        Refresh();
    }

    public void SetValue_Remind(string desc)
    {
        m_hint.text = desc;
    }

    public void ClearMailItems()
    {
        GoHelper.ClearChild(m_readItemList);
        GoHelper.ClearChild(m_unreadItemList);
    }

    public void ClearMailAttachmentsItems()
    {
        GoHelper.ClearChild(m_conItemList);
    }

    /// <summary>
    /// The tab argument picks the list; the overload below works out the tab from which list is
    /// active instead.
    /// </summary>
    public void CheckEmptyTips(enMailTab tab)
    {
        if (tab == enMailTab.enUnRead )
        {
            SetEmptyTips( m_unreadItemList.childCount == 0 ? true : false);
        }
        else
        {
            SetEmptyTips(m_readItemList.childCount == 0 ? true : false);
        }
    }

    /// <summary>
    /// When neither list is active in the hierarchy, the empty hint keeps its current state.
    /// </summary>
    public void CheckEmptyTips()
    {
        if (m_unreadItemList.gameObject.activeInHierarchy)
        {
            SetEmptyTips(m_unreadItemList.childCount == 0 ? true : false);
        }
        else if (m_readItemList.gameObject.activeInHierarchy)
        {
            SetEmptyTips(m_readItemList.childCount == 0 ? true : false);
        }
    }

    public override void Awake(GameObject go)
    {
        AppFacade.Instance.SendNotification("command_mail", this);
        base.Awake(go);

        m_hint = GoHelper.Get<Text>(transform, "txt_hint");

        Transform readItemTran = GoHelper.Find<Transform>(transform, "node_content/email_content/read_item");
        m_readItemList = GoHelper.Get<Transform>(readItemTran, "read_item_list");
        // The read list's container starts hidden, so the unread list is the one shown first.
        readItemTran.gameObject.SetActive(false);

        m_unreadItemList = GoHelper.Find<Transform>(transform, "node_content/email_content/unread_item/unread_item_list");

        Transform mailContentTran = GoHelper.Find<Transform>(transform, "node_content/email_content/img_mail_content");
        m_mailContent = mailContentTran.gameObject;
        m_conOpenTime = GoHelper.Get<Text>(mailContentTran, "txt_time_open");
        m_conTile = GoHelper.Get<Text>(mailContentTran, "txt_name_open");
        m_conContent = GoHelper.Get<Text>(mailContentTran, "txt_content");
        m_conItemList = GoHelper.Get<Transform>(mailContentTran, "sv_icon");

        //mail tab
        m_read = GoHelper.Get<Toggle>(transform, "top_read");
        m_unread = GoHelper.Get<Toggle>(transform, "top_unread");

        if (m_read != null)
        {
            // Clearing first keeps listeners from piling up if Awake runs again on the same
            // toggle.
            m_read.onValueChanged.RemoveAllListeners();
            m_read.onValueChanged.AddListener((bool isOn) =>
            {
                // Only the toggle being switched on reports, so one tab switch produces one
                // notification rather than one per toggle.
                if (isOn)
                    AppFacade.Instance.SendNotification("view_mail_tab_change", enMailTab.enRead);
            });
        }

        if (m_unread != null)
        {
            m_unread.onValueChanged.RemoveAllListeners();
            m_unread.onValueChanged.AddListener((bool isOn) =>
            {
                if (isOn)
                    AppFacade.Instance.SendNotification("view_mail_tab_change", enMailTab.enUnRead);
            });
        }

        m_emptyTips = GoHelper.Find<Transform>(transform, "node_content/img_nothing");

        // The content panel stays hidden until a mail item is clicked.
        m_mailContent.gameObject.SetActive(false);
        InitView();
    }

    public void SetEmptyTips(bool active)
    {
        if (m_emptyTips != null)
            m_emptyTips.gameObject.SetActive(active);
    }

    void InitView()
    {
        Button back = GoHelper.Get<Button>(m_mailContent.transform, "btn_back");
        if (back != null)
        {
            back.onClick.AddListener(OnClick_Back);
        }

        m_getAttachments = GoHelper.Get<Button>(m_mailContent.transform, "btn_get");
        if (m_getAttachments != null)
        {
            m_getAttachments.onClick.AddListener(OnClick_GetAttachments);
        }

        Button hide = GoHelper.Get<Button>(m_mailContent.transform, "btn_close");
        if (hide != null)
        {
            hide.onClick.AddListener(OnClick_Hide);
        }

        SetEmptyTips(false);
    }

    public override void Active()
    {
        base.Active();
        ClearMailItems();
        AppFacade.Instance.SendNotification("view_mail_init");

        // While an animation is running the popup is not restarted, but the lists are still
        // cleared and reinitialised above.
        if (m_playing)
            return;

        m_playing = true;
        PopupHelper.Popup(transform.Find("node_content"), delegate() 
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
        // Hide is ignored while an animation runs, and base.Hide only runs once the fade has
        // finished.
        if (m_playing)
            return;

        m_playing = true;
        PopupHelper.Fade(transform.Find("node_content"), delegate()
        {
            m_playing = false;
            base.Hide();
        });
    }

    private void CreateItem(MailVo vo)
    {
        GameObject go = PathUtil.GetHallItem("item_mail");
        // The mail's read state at creation time decides which list it lands in.
        go.transform.SetParent(vo.IsRead() == true ? m_readItemList : m_unreadItemList);

        GameObject btn = GoHelper.Child(go, "btn_look");
        Button btn_look = btn.GetComponent<Button>();
        // Every item shares OnClick_Item, which finds its mail through the selected object rather
        // than a captured variable.
        btn_look.onClick.AddListener(OnClick_Item);

        MailItemView item_view = go.AddComponent<MailItemView>();
        item_view.Vo = vo;
        item_view.SetData();

        go.transform.localScale = Vector3.one;
        go.SetActive(true);
    }

    private void OnClick_Item()
    {
        // The clicked button is a child of the item, so GetComponentInParent climbs up to the
        // MailItemView added in CreateItem.
        MailItemView item_view = EventSystem.current.currentSelectedGameObject.GetComponentInParent<MailItemView>();
        ShowMailItemContent(item_view.Vo);
        AppFacade.Instance.SendNotification("viwe_mail_send_open", item_view.Vo);
    }

    private void ShowMailItemContent(MailVo vo)
    {
        // Kept so the claim button knows which mail to send.
        m_curVo = vo;
        m_mailContent.SetActive(true);
        m_conOpenTime.text = TimeUtil.Timestamp2MialTime(vo.createDateline);
        m_conTile.text = vo.title;
        m_conContent.text = vo.content.Trim();

        // A claimed mail, or one with no attachments, hides both the icon row and the claim
        // button. Otherwise old icons are cleared before the new ones are built, so switching
        // between mails does not mix their attachments.
        if (vo.IsGetattachments() || vo.attachments.Count<=0)
        {
            m_conItemList.gameObject.SetActive(false);
            m_getAttachments.gameObject.SetActive(false);
        }
        else
        {
            GoHelper.ClearChild(m_conItemList);

            m_conItemList.gameObject.SetActive(true);
            m_getAttachments.gameObject.SetActive(true);

            foreach (RewardVo item in vo.attachments)
            {
                CreateAttachment(item);
            }
        }
    }

    private void CreateAttachment(RewardVo vo)
    {
        GameObject go = PathUtil.GetHallItem("itme_mini_item");
        go.transform.SetParent(m_conItemList);
        go.GetComponent<Button>().onClick.AddListener(OnClick_AttachmentItem);

        ItemMiniItemView item_view = go.AddComponent<ItemMiniItemView>();
        item_view.Vo = vo;
        item_view.SetData();

        go.transform.localScale = Vector3.one;
        go.SetActive(true);
    }

    private void OnClick_Back()
    {
        m_mailContent.SetActive(false);
    }

    private void OnClick_Hide()
    {
        m_mailContent.SetActive(false);
        Hide();
    }

    private void OnClick_GetAttachments()
    {
        AppFacade.Instance.SendNotification("view_mail_get_attachents", m_curVo);
        // Hiding the button straight away keeps a second click from sending the claim again before
        // the list refresh comes back.
        m_getAttachments.gameObject.SetActive(false);
    }

    private void OnClick_AttachmentItem()
    {
    }
}
