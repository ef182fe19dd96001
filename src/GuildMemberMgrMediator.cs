/*
 * Fills the member manager's list from GuildProxy when view_guild_member_set_data arrives, which
 * the view sends on each activation, and hides the view on view_guild_close_guild_ui. Each row the
 * scroll content builds gets a GuildMemberItemView filled from the matching GuildMemberVo plus the
 * viewer's own role, and its kick button is then rewired to the view's confirm panel.
 */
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
        interests.Add("view_guild_member_set_data");
        interests.Add("view_guild_close_guild_ui");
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
            case "view_guild_member_set_data":
                SetMember();
                break;
        }
    }

    /// <summary>
    /// The members into the popup's list, as SocialView lists them; a row's kick asks first.
    /// </summary>
    void SetMember()
    {
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        List<GuildMemberVo> members = guildProxy.Members;
        // Without a member list the scroll content keeps whatever it showed before.
        if (members == null)
        {
            return;
        }
        ScrollDynamicContent contentShowCom = View.GetScrollDynamicContent();
        // Init receives members.Count, and the callback maps each row index straight to
        // members[nIndex] of the list captured here.
        contentShowCom.initItemView = (nIndex, item) =>
        {
            GuildMemberVo vo = members[nIndex];
            GuildMemberItemView view = GoHelper.Add<GuildMemberItemView>(item);
            view.Uid = vo.uid;
            view.Name = vo.profile.name;
            view.Country = vo.profile.country;
            view.AvatarId = vo.profile.avatar;
            view.Level = vo.profile.level;
            view.Position = vo.role;
            view.Contribution_Coin = vo.totalContribution;
            view.LastDateline = vo.profile.lastDateline;
            // The viewer's own role decides which buttons InitView shows.
            view.MyPosition = guildProxy.UserInfoResult.role;
            view.InitView();
            UnityEngine.UI.Button kick = GoHelper.Get<UnityEngine.UI.Button>(item, "btn_kick");
            // RemoveAllListeners also drops the OnKick handler InitView added, so kick opens the
            // confirmation instead of posting view_guild_member_on_kick.
            kick.onClick.RemoveAllListeners();
            kick.onClick.AddListener(() => View.ShowKickMemberUI(vo));
        };
        contentShowCom.Init(members.Count);
    }

    void CloseUI()
    {
        View.Hide();
    }
}
