/*
 * Fills the join request list of the guild request popup from GuildProxy.RequestList when it
 * receives the set-data notification. If there is no list yet, it asks the server for one only
 * when the user belongs to a guild, and it draws nothing. Otherwise it gives the view's dynamic
 * scroll content a row callback, then sets the row count. The callback binds each row to a
 * GuildApplyForItemView.
 */
using System;
using System.Collections.Generic;

public class GuildApplyForMediator : Mediator
{
    public new const string NAME = "GuildApplyForMediator";

    public GuildApplyForMediator(GuildApplyForView mainView) : base(GuildApplyForMediator.NAME, mainView)
    {
        
    }

    private GuildApplyForView View
    {
        get { return (GuildApplyForView)this.ViewComponent; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    /// <summary>
    /// The view sends the set-data name each time it becomes active. The send-data name is routed
    /// to SendData.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("view_guild_apply_for_send_data");
        list.Add("view_guild_apply_for_SET_data");
        return list;
    }

    public override void HandleNotification(INotification noti)
    {
        switch (noti.Name)
        {
            case "view_guild_apply_for_SET_data":
                {
                    SetValue_InitView();
                    break;
                }
            case "view_guild_apply_for_send_data":
                {
                    SendData();
                    break;
                }
        }
    }

    private void SendData()
    {

    }

    /// <summary>
    /// An early return on a null list leaves existing rows untouched; a gid of 0 or below means no
    /// guild, so no list request is sent.
    /// </summary>
    private void SetValue_InitView()
    {
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        List<GuildRequestVo> requestList = guildProxy.RequestList;
        if (requestList == null)
        {
            if (guildProxy.UserInfoResult.gid > 0)
            {
                UnityEngine.Debug.Log("SendListRequests 2");
                guildProxy.SendListRequests();
            }
            return;
        }
        var contentShowCom = View.GetScrollDynamicContent();
        // The callback captures this list instance, and indices outside it are ignored, so a row
        // index past Count draws nothing.
        contentShowCom.initItemView = (nIndex, item) =>
        {
            if (nIndex < 0 || nIndex >= requestList.Count) return;
            var data = requestList[nIndex];
            var itemView = item.GetComponent<GuildApplyForItemView>();
            if (itemView == null)
            {
                // The item view component is added only when the row lacks one, so reused rows
                // keep their cached widgets.
                itemView = GoHelper.Add<GuildApplyForItemView>(item);
            }
            itemView.RequestId = data.id;
            itemView.Uid = data.uid;
            itemView.Name = data.profile.name;
            itemView.Country = data.profile.country;
            itemView.AvatarId = data.profile.avatar;
            itemView.Level = data.profile.level;
            itemView.LastRequestLine = data.requestDateline;
            itemView.InitView();
        };
        // Init runs after initItemView is assigned, so rows Init builds can already use the
        // callback.
        contentShowCom.Init(requestList.Count);
    }
}
