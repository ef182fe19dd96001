/*
 * Holds the player's mail list and its unread subset, and wraps the three hall-server mail calls.
 * Opening a mail or claiming attachments both end by requesting the full list again. That response
 * replaces the cached lists through SetMails, then notifies the mail view and the hall counter.
 */
using System.Collections.Generic;
using UnityEngine;

public class MailProxy : Proxy, IProxy
{
    public static string NAME = "MailProxy";

    public List<MailVo> m_mails;

    /// <summary>
    /// Reused across refreshes: SetMails clears and refills this same instance, so a list obtained
    /// from getUnOpenMail reflects the latest fetch.
    /// </summary>
    List<MailVo> m_unreadList = new List<MailVo>();

    public MailProxy()
        : base(NAME)
    { 
    }

    /// <summary>
    /// Returns null until the first SetMails call, since m_mails has no initializer.
    /// </summary>
    public List<MailVo> GetMails()
    {
        return m_mails;
    }

    public List<MailVo> getUnOpenMail()
    {
        return m_unreadList;
    }

    public void SetMails(List<MailVo> mails)
    {
        m_mails = mails;
        m_unreadList.Clear();

        foreach (MailVo e in m_mails)
        {
            if (!e.IsRead())
                m_unreadList.Add(e);
        }
    }

    public void SendGetMailList()
    {
        MailListReq req = new MailListReq();
        NetHelper.Instance.Send<MailListRes>(enServerType.Hall, "mailList", req, delegate(MailListRes res)
        {
            Debug.Log("----- SendGetMailList RES");

            SetMails(res.result);
            AppFacade.Instance.SendNotification("view_mail_update_list");
            AppFacade.Instance.SendNotification("hall_view_update_sys_num");
        });
    }

    public void SendMailOpen(string id)
    {
        Debug.Log("----- SendMailOpen id = " + id);

        MailOpenReq req = new MailOpenReq();
        req.id = id;
        NetHelper.Instance.Send<MailOpenRes>(enServerType.Hall, "mailOpen", req, delegate(MailOpenRes res)
        {
            Debug.Log("----- SendMailOpen RES id = " + id);

            SendGetMailList();
        });
    }

    public void SendMailGetAttachments(MailVo vo)
    {
        Debug.Log("----- SendMailGetattachments id = " + vo.id);

        MailGetattachmentsReq req = new MailGetattachmentsReq();
        req.id = vo.id;
        NetHelper.Instance.Send<MailGetattachmentsRes>(enServerType.Hall, "mailGetAttachment", req, delegate(MailGetattachmentsRes res)
        {
            Debug.Log("----- SendMailGetattachments RES id = " + vo.id);

            SendGetMailList();
            // Sent right after the refresh request; the body is the mail object the caller passed
            // in, not one taken from the new list.
            AppFacade.Instance.SendNotification("view_mail_get_attachents_res", vo);
        });
    }
}
