/*
 * Request and response shapes for listing and opening mail. MailVo uses zero in its dateline
 * fields to mean "not yet", so IsRead and IsGetattachments test for a value above zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#region 获取邮件列表

[System.Serializable]
public class MailListReq
{
}

[System.Serializable]
public class MailListRes
{
    public List<MailVo> result { get; set; }
}

[System.Serializable]
public class MailVo
{
    public string id { get; set; }
    public string title { get; set; }
    public string content { get; set; }
    public int createDateline { get; set; }
    public int openDateline { get; set; }
    public int collectDateline { get; set; }
    public List<RewardVo> attachments { get; set; }

    /// <summary>
    /// Any positive openDateline counts as read; zero or a negative value counts as unread.
    /// </summary>
    public bool IsRead()
    {
        if (openDateline > 0) return true;
        return false;
    }

    /// <summary>
    /// Same rule as IsRead, applied to collectDateline.
    /// </summary>
    public bool IsGetattachments()
    {
        if (collectDateline > 0) return true;
        return false;
    }
}


#endregion

#region 打开邮件

[System.Serializable]
public class MailOpenReq
{
    public string id { get; set; }
}

[System.Serializable]
public class MailOpenRes
{
    public string coinAdded { get; set; }
    public string gemAdded { get; set; }

    public int coin { get; set; }
    public int gem { get; set; }

    /// <summary>
    /// itemAdded is a public field, while every other member here is a property.
    /// </summary>
    public List<MainOpenItemAdded> itemAdded;
}

#endregion
