/*
 * Connects the mail view to MailProxy. "view_mail_init" shows the auto-delete notice and requests
 * the mail list. "view_mail_update_list" rebuilds the rows from MailProxy's mails. Requests to
 * open a mail or claim its attachments are sent only when needed. The claim result clears the
 * attachment area and refreshes the player's info. Notification names must match what the senders
 * post exactly, spelling included.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;

public class MailMediator : Mediator
{
    public new const string NAME = "MailMediator";

    public MailMediator(MailView view) : base(NAME, view)
    {
    }

    MailView View
    {
        get { return (MailView)this.ViewComponent; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> notification = new List<string>();
        notification.Add("view_mail_update_list");
        notification.Add("view_mail_init");
        notification.Add("viwe_mail_send_open");
        notification.Add("view_mail_get_attachents");
        notification.Add("view_mail_get_attachents_res");
        notification.Add("view_mail_tab_change");

        return notification;
    }

    public override void HandleNotification(INotification noti)
    {
        switch (noti.Name)
        {
            case "view_mail_update_list":
                {
                    UpdataData_MailList();
                }
                break;
            case "view_mail_init":
                {
                    SetValue_Remind();
                }
                break;
            case "viwe_mail_send_open":
                {
                    SendOpenMail((MailVo)noti.Body);
                }
                break;
            case "view_mail_get_attachents":
                {
                    SendGetAttachments((MailVo)noti.Body);
                }
                break;
            case "view_mail_get_attachents_res":
                {
                    OnGetAttachments();
                }
                break;
            case "view_mail_tab_change":
                {
                    OnTabChange((enMailTab)noti.Body);
                }
                break;
        }
    }

    /// <summary>
    /// Clears every row before adding, so repeated updates don't duplicate rows. The empty-list tip
    /// is checked only after all rows are in.
    /// </summary>
    private void UpdataData_MailList()
    {
        View.ClearMailItems();

        MailProxy mailProxy = AppFacade.Instance.RetrieveProxy(MailProxy.NAME) as MailProxy;

        Debug.Log("mains = " + mailProxy.GetMails().Count);

        foreach (MailVo mailVo in mailProxy.GetMails())
        {
            View.UpdateData_MailList(mailVo);
        }
        View.CheckEmptyTips();
    }

    private void SetValue_Remind()
    {
        View.UpdateData_UpdateToggle(true);

        ConfigProxy configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        MailProxy mailProxy = AppFacade.Instance.RetrieveProxy(MailProxy.NAME) as MailProxy;
        // Both life times come from config and are turned into whole days by TimeSpan2Day for the
        // notice text.
        int openMailLife = TimeUtil.TimeSpan2Day(configProxy.Cfg.Mail.open_life_time);
        int unreadMailLife = TimeUtil.TimeSpan2Day(configProxy.Cfg.Mail.unopen_life_time);

        string tipsText = string.Format("已读邮件{0}天后、未读邮件{1}天后将自动删除", openMailLife, unreadMailLife);
        View.SetValue_Remind(tipsText);

        // The list request is sent last, after the toggle and notice are set.
        mailProxy.SendGetMailList();
    }

    private void SendOpenMail(MailVo vo)
    {
        Debug.Log("id :" + vo.id + " con : " + vo.content);
        Debug.Log("open-time : " + vo.openDateline);

        // A mail that is already read is not reported again; any positive openDateline counts as
        // read.
        if (!vo.IsRead())
        {
            MailProxy mailProxy = AppFacade.Instance.RetrieveProxy(MailProxy.NAME) as MailProxy;
            mailProxy.SendMailOpen(vo.id);
        }
    }

    private void SendGetAttachments(MailVo vo)
    {
        // Mails whose attachments were already collected send no request.
        if (!vo.IsGetattachments())
        {
            MailProxy mailProxy = AppFacade.Instance.RetrieveProxy(MailProxy.NAME) as MailProxy;
            mailProxy.SendMailGetAttachments(vo);
        }
    }
    
    /// <summary>
    /// Runs on the claim result. The user info refresh lets currency shown elsewhere catch up with
    /// the claimed rewards.
    /// </summary>
    private void OnGetAttachments()
    {
        TipsNoticeView.getInstance.ShowTips("我領取了郵件附件！");

        View.ClearMailAttachmentsItems();

        MgrHelper.SoundMgr.PlayGetItem();

        UserProxy userPro = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        userPro.SendMeImportantInfo();
    }

    private void OnTabChange(enMailTab tab)
    {
        // Re-checks the empty tip for the newly selected tab only; the rows are not rebuilt.
        View.CheckEmptyTips(tab);
    }
}
