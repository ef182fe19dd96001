/*
 * Connects the add-friend popup to FriendProxy. The init notification fills the list from the
 * proxy's recommendations. A search notification goes to the server as either a uid or a name
 * query, and its response redraws the list with the users found. An add notification sends an
 * invite and shows a tip once the server confirms.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FriendAddMediator : Mediator
{
	public new const string NAME = "FriendAddMediator";

	public FriendAddMediator(FriendAddView friendAddView) : base(NAME, friendAddView)
	{
	}

	private FriendAddView View
	{
		get
		{
			return ViewComponent as FriendAddView;
		}
	}

	public override void OnRegister()
	{
		base.OnRegister();
	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> list = new List<string>();
		list.Add("VIEW_FRIEND_INIT_ADD");
		list.Add("VIEW_FRIEND_ADD_SEND_ADD");
		list.Add("VIEW_FRIEND_ADD_SEND_ADD_RES");
		list.Add("VIEW_FRIEND_ADD_SEND_SEARCH");
		list.Add("VIEW_FRIEND_ADD_SEND_SEARCH_RES");
		return list;
	}

	public override void HandleNotification(INotification noti)
	{
		switch (noti.Name)
		{
		case "VIEW_FRIEND_INIT_ADD":
			OnInitView();
			break;
		case "VIEW_FRIEND_ADD_SEND_ADD"://点击添加请求
			OnAddFriend(noti.Body as BriefUserInfoVo);
			break;
		case "VIEW_FRIEND_ADD_SEND_ADD_RES":
			OnAddFriendRes(noti.Body as BriefUserInfoVo);
			break;
		case "VIEW_FRIEND_ADD_SEND_SEARCH"://发送搜索
			SendSearch((string)noti.Body);
			break;
		case "VIEW_FRIEND_ADD_SEND_SEARCH_RES":
			SendSearchRes();
			break;
		}
	}

    //初始化界面
	void OnInitView()
	{
        FriendProxy friendProxy = AppFacade.Instance.RetrieveProxy(FriendProxy.NAME) as FriendProxy;
		View.CreateItems(friendProxy.Recommends);

	}

	void OnAddFriend(BriefUserInfoVo friend)
	{
        FriendProxy friendProxy = AppFacade.Instance.RetrieveProxy(FriendProxy.NAME) as FriendProxy;
		friendProxy.SendInvite(friend);
		// The invited user is dropped from the local recommendations and the list is redrawn at
		// once, without waiting for the server reply.
		friendProxy.DeleteDelRecommendItem(friend.uid);
        OnInitView();
	}

	void OnAddFriendRes(BriefUserInfoVo friend)
	{
        string tips = string.Format("向{0}发送好友请求成功！请等待好友同意！", friend.name);
        TipsNoticeView.getInstance.ShowTips(tips);
	}

	void SendSearch(string text)
	{
        string type = "name";
        string value = text;
        // Text made of an optional sign, digits and at most one dot is sent as a uid search,
        // anything else as a name: "10086" goes as uid, "abc" as name.
        if(System.Text.RegularExpressions.Regex.IsMatch(text, "^[+-]?\\d*[.]?\\d*$"))
        {
            type = "uid";
        }else{
            type = "name";
        }
        FriendProxy friendProxy = AppFacade.Instance.RetrieveProxy(FriendProxy.NAME) as FriendProxy;
        friendProxy.SendSearch(type, value);
	}

	void SendSearchRes()
	{
        FriendProxy friendProxy = AppFacade.Instance.RetrieveProxy(FriendProxy.NAME) as FriendProxy;
		// Redraws from SearchUsers, which the proxy replaced just before posting this
		// notification.
		View.CreateItems(friendProxy.SearchUsers);
	}

}
