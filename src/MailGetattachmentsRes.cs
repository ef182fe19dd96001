/*
 * Empty response body for the attachment claim call; only its arrival is used.
 */
using System;

[Serializable]
public class MailGetattachmentsRes
{
}
