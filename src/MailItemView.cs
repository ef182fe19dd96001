/*
 * One row of the mail list. It holds a MailVo and writes its fields into named child objects. Vo
 * must be set before SetData runs, because SetData reads it directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class MailItemView : MonoBehaviour
{
    private MailVo m_mailVo;
    
    public void SetData()
    {
        Transform closeMailTrans = transform.Find("img_mail");
        Transform openMailTrans = transform.Find("img_mail_open");
        // Exactly one of the two envelope images is active, chosen by IsRead.
        if (Vo.IsRead())
        {
            closeMailTrans.gameObject.SetActive(false);
            openMailTrans.gameObject.SetActive(true);
        } else
        {
            closeMailTrans.gameObject.SetActive(true);
            openMailTrans.gameObject.SetActive(false);
        }

        transform.Find("txt_name").GetComponent<Text>().text = Vo.title;
        transform.Find("txt_time").GetComponent<Text>().text = TimeUtil.Timestamp2MialTime(Vo.createDateline);

        // The label shows the attachment count only when attachments are uncollected and at least
        // one exists. For example, two uncollected attachments show 2 followed by the unclaimed
        // text; a collected mail, or one with no attachments, shows an empty label.
        if (!Vo.IsGetattachments())
        {
            string adjNum = Vo.attachments.Count > 0 ? Vo.attachments.Count + "個附件未領" : string.Empty;
            transform.Find("txt_adj").GetComponent<Text>().text = adjNum;
        }
        else
        {
            transform.Find("txt_adj").GetComponent<Text>().text = string.Empty;
        }
    }

    public MailVo Vo
    {
        get { return this.m_mailVo; }
        set { this.m_mailVo = value; }
    }
}
