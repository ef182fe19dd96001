/*
 * Friend-request popup. Awake hands the view to the command registered in the constructor and
 * caches the list container. Active posts the init notification so the mediator passes in the
 * cached invitations, and CreateItems rebuilds the rows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class FriendReqView : UIView
{
	Transform m_list;
	public FriendReqView() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
	{
		uiPath = PathUtil.GetHallUIPath("UIFriendReq");
		AppFacade.Instance.RegisterCommand("COMMAND_FRIEND_REQ", typeof(FriendReqViewCommand));
	}

	public void CreateItems(List<FriendInfoInvitation> friends)
	{
        Debug.Log("Invitation friends" + friends.Count);
		// Clearing first makes each call replace the rows, which the mediator relies on when it
		// redraws after an accept.
		GoHelper.ClearChild(m_list);
		foreach(var friend in friends)
		{
			var go = PathUtil.GetHallItem("item_friend_req");
			go.transform.SetParent(m_list);
			go.transform.localScale = Vector3.one;
			var friendItemView = go.AddComponent<FriendReqItemView>();
			friendItemView.InitView(friend);
		}
	}


	public override void Awake (GameObject go)
	{
		base.Awake (go);
		AppFacade.Instance.SendNotification("COMMAND_FRIEND_REQ", this);
		m_list = GoHelper.Get<Transform>(transform, "content_req");
	}

	public override void Active ()
	{
		base.Active ();
        AppFacade.Instance.SendNotification("VIEW_FRIEND_INIT_REQ");
		if (m_playing) {
			return;
		}
		m_playing = true;
		PopupHelper.Popup(transform.Find("node_content"), () => {
			m_playing = false;
		});
	}

    public override void Refresh()
    {
        base.Refresh();
    }

	/// <summary>
	/// While an animation runs, Hide does nothing; otherwise base Hide waits for the fade to end.
	/// </summary>
	public override void Hide ()
	{
		if (m_playing) {
			return;
		}
		m_playing = true;
		PopupHelper.Fade(transform.Find("node_content"), () => {
			m_playing = false;
			base.Hide ();
		});
	}
}
