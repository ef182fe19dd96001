using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;

/// <summary>
/// 公会管理员界面，包含：成员管理，转让会长，解散公会
/// </summary>
public class GuildMemberMgrMediator : Mediator, IMediator
{
    public const string NAME = "GuildMemberMgrMediator";

    public GuildMemberMgrMediator(GuildMemberMgrView mainView)
        : base(NAME, mainView)
    {

    }

    GuildMemberMgrView View
    {
        get
        {
            return (GuildMemberMgrView)ViewComponent;
        }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> interests = new List<string>();
        return interests;
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification noti)
    {

        string notificationName = noti.Name;
        switch (notificationName)
        {
            case "view_guild_close_guild_ui":
                CloseUI();
                break;
        }
    }

    void CloseUI()
    {
        View.Hide();
    }
}
