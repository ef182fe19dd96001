/*
 * Connects the friend-request popup to FriendProxy. Init draws the cached invitations, and a row
 * click accepts that invitation on the server. The server's confirmation removes the invitation
 * locally, refreshes the friend list, redraws the rows and shows a tip naming the inviter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FriendReqMediator : Mediator
{
	public new const string NAME = "FriendReqMediator";

	public FriendReqMediator(FriendReqView friendReqView) : base(NAME, friendReqView)
	{
	}

	private FriendReqView View
	{
		get
		{
			return ViewComponent as FriendReqView;
		}
	}

	public override void OnRegister()
	{
		base.OnRegister();
	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> list = new List<string>();
		list.Add("VIEW_FRIEND_INIT_REQ");
		list.Add("VIEW_FRIEND_REQ_SEND_REQ");
		list.Add("VIEW_FRIEND_REQ_SEND_REQ_RES");
		return list;
	}

	public override void HandleNotification(INotification noti)
	{
		switch (noti.Name)
		{
		case "VIEW_FRIEND_INIT_REQ":
			OnInitView();
			break;
		case "VIEW_FRIEND_REQ_SEND_REQ"://点击处理请求
			OnResReq(noti.Body as FriendInfoInvitation);
			break;
		case "VIEW_FRIEND_REQ_SEND_REQ_RES":
			OnResReqRes(noti.Body as FriendInfoInvitation);
			break;
        }
    }

    // 请求记录初始化
    void OnInitView()
    {
        FriendProxy friendProxy = AppFacade.Instance.RetrieveProxy(FriendProxy.NAME) as FriendProxy;
        View.CreateItems(friendProxy.Invitations);
    }

    void OnResReq(FriendInfoInvitation friend)
    {
        var friendProxy = AppFacade.Instance.RetrieveProxy(FriendProxy.NAME) as FriendProxy;
        if (friendProxy != null)
        {
            // Every request answered from this popup is sent as accept.
            friendProxy.SendResReq(friend, "accept");
        }
    }

    void OnResReqRes(FriendInfoInvitation friend)
    {
        FriendProxy friendProxy = AppFacade.Instance.RetrieveProxy(FriendProxy.NAME) as FriendProxy;
        // The entry is removed locally before redrawing, because the SendInfo reply arrives later
        // and the answered request would otherwise stay on screen.
        friendProxy.DeleteInvitationItem(friend.id);
        friendProxy.SendInfo();
        OnInitView();
        string tips = string.Format("同意添加{0}为好友！", friend.inviterProfile.name);
        TipsNoticeView.getInstance.ShowTips(tips);
    }

}
