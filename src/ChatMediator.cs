/*
 * Connects the chat view to ChatProxy and UserProxy through notifications. Send requests go to
 * ChatProxy.SendMessage on the public or guild channel, and incoming broadcasts are added to the
 * matching list in the view. Switching tabs clears the view and replays that channel's cached
 * messages. Each handler looks the proxies up again and does nothing if a needed proxy is missing.
 * A message is marked as the player's own when its sender uid equals the current user's uid.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 聊天中介者
/// </summary>
public class ChatMediator : Mediator
{
	public new const string NAME = "ChatMediator";
	static Dictionary<string, int> sendMod;
	// 构造方法
	public ChatMediator(ChatView mainView) : base(ChatMediator.NAME, mainView)
	{

	}

	// 查询视图，返回cast类型
	ChatView View
	{
		get { return (ChatView)base.ViewComponent; }
	}

	public override void OnRegister()
	{
		base.OnRegister();
	}

	/// <summary>
	/// Only names listed here reach HandleNotification; the strings must match exactly, including
	/// the casing of "view_chat_init_vIew".
	/// </summary>
	public override IList<string> ListNotificationInterests()
	{
		IList<string> retList = new List<string>();
		retList.Add("view_chat_init_vIew"); //进入聊天监听
		retList.Add("view_chat_send_public_msg_req");
		retList.Add("view_chat_send_guild_msg_req");
		retList.Add("view_chat_send_guild_msg_res");
		retList.Add("view_chat_notice_message");
		retList.Add("view_chat_guild_tog");
		retList.Add("view_chat_public_tog");

		return retList;
	}
	public override void HandleNotification(INotification noti)
	{
		switch (noti.Name)
		{
			case "view_chat_init_vIew":
				InitView(); //进入聊天界面消息
				break;
			case "view_chat_send_public_msg_req":
				SendPublicMessage((string)noti.Body); //发送消息
				break;
			case "view_chat_send_guild_msg_req":
				SendGuildMessage((string)noti.Body); //发送公会消息
				break;
			case "view_chat_notice_message":
				OnMessage(noti.Body as ChatNoticeRes); //获取广播消息
				break;
			case "view_chat_public_tog":
				OnPublicMessage(); //切换到世界点击
				break;
			case "view_chat_guild_tog":
				OnGuildMessage(); //切换到公会点击
				break;
		}
	}

	void InitView()
	{

		ChatProxy chatProxy = AppFacade.Instance.RetrieveProxy(ChatProxy.NAME) as ChatProxy;
		UserProxy userproxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
		if (userproxy != null && chatProxy != null)
		{
			bool showsendpublicmessage = userproxy.UserInfo.coin > 10 ? true : false;
			// The view is given the public cache, not the guild one.
			this.View.InitView(userproxy.UserInfo, chatProxy.PublicMsgCache);
		}
	}

	void SendPublicMessage(string message)
	{
		ChatProxy chatProxy = AppFacade.Instance.RetrieveProxy(ChatProxy.NAME) as ChatProxy;
		if (chatProxy != null)
		{

			chatProxy.SendMessage(enChatChannel.Public, message); //发送消息接收消息
		}
	}
	void SendGuildMessage(string message)
	{
		ChatProxy chatProxy = AppFacade.Instance.RetrieveProxy(ChatProxy.NAME) as ChatProxy;

		if (chatProxy != null)
		{
			chatProxy.SendMessage(enChatChannel.Guild, message); //发送消息接收消息
		}
	}

	void OnMessage(ChatNoticeRes res)
	{
		UserProxy userproxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
		if (userproxy != null)
		{
			bool b = userproxy.UserInfo.uid == res.userProfile.uid ? true : false;
			// Any channel value other than exactly "public" is shown in the guild list.
			if (res.channel == "public")
			{
				this.View.UpdatePublic(res, b);
			}
			else
			{
				this.View.UpdateGuild(res, b);
			}
		}
	}

	/// <summary>
	/// 切换世界频道
	/// </summary>
	void OnPublicMessage()
	{
		ChatProxy chatProxy = AppFacade.Instance.RetrieveProxy(ChatProxy.NAME) as ChatProxy;
		UserProxy userproxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
		if (userproxy != null && chatProxy != null)
		{
			// Clears the view first, then re-adds every cached public message in cache order, each
			// marked as the player's own or not.
			this.View.ClearMessage();
			foreach (ChatNoticeRes res in chatProxy.PublicMsgCache)
			{
				bool b = userproxy.UserInfo.uid == res.userProfile.uid ? true : false;
				bool showsendpublicmessage = userproxy.UserInfo.coin > 10 ? true : false;
				this.View.UpdatePublic(res, b);
			}
		}
	}


	/// <summary>
	/// 切换公会频道
	/// </summary>
	void OnGuildMessage()
	{
		ChatProxy chatProxy = AppFacade.Instance.RetrieveProxy(ChatProxy.NAME) as ChatProxy;
		UserProxy userproxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
		if (userproxy != null && chatProxy != null)
		{
			// Same replay as the public tab, but from the guild cache into the guild list.
			this.View.ClearMessage();
			foreach (ChatNoticeRes res in chatProxy.GuilidMsgCache)
			{
				bool b = userproxy.UserInfo.uid == res.userProfile.uid ? true : false;
				bool showsendpublicmessage = userproxy.UserInfo.coin > 10 ? true : false;
				this.View.UpdateGuild(res, b);
			}
		}
	}
}
