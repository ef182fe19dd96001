/*
 * Request body for the mail attachment claim call, carrying one mail id.
 */
using System;

[Serializable]
public class MailGetattachmentsReq
{
    public string id { get; set; }

    public MailGetattachmentsReq()
    {
    }
}
