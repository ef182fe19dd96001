/*
 * Popup view that lists avatar choices. Its constructor registers the command that builds its
 * mediator, and Awake sends that command with the view as body. Active then sends an init
 * notification for that mediator. ShowAvatars rebuilds the list from a config dictionary, spawning
 * one item per entry. Showing and hiding are animated, and the inherited m_playing flag keeps two
 * tweens from running at once.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class ChangeAvatarView : UIView
{
	/// <summary>
	/// Parent for the spawned avatar items; it is looked up in Awake.
	/// </summary>
	public Transform m_avatarList;

	public ChangeAvatarView()
		: base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
	{
		base.uiPath = PathUtil.GetHallUIPath("UIChangeAvatar");
		AppFacade.Instance.RegisterCommand("command_change_avatar", typeof(ChangeAvatarViewCommand));
	}

	public void ShowAvatars(Dictionary<string, AvatarCfgVo> dic)
	{
		// Old children are cleared first, so repeated calls replace the list instead of appending
		// to it.
		GoHelper.ClearChild(m_avatarList.transform);
		foreach (KeyValuePair<string, AvatarCfgVo> item in dic)
		{
			Debug.LogFormat("頭像數量：{0}, id:{1}", dic.Count, item.Value.id);
			CreateAvatar(item.Value);
		}
	}

	public override void Awake(GameObject go)
	{
		base.Awake(go);
		AppFacade.Instance.SendNotification("command_change_avatar", this);
		m_avatarList = GoHelper.Get<Transform>(base.transform, "con_chage_avatar");
	}

	public override void Active()
	{
		base.Active();
		AppFacade.Instance.SendNotification("view_change_avatar_init");
		// While a tween is running, no new popup starts; the flag is cleared in the tween's
		// completion callback.
		if (!m_playing)
		{
			m_playing = true;
			PopupHelper.Popup(base.transform.Find("node_content"), delegate
			{
				m_playing = false;
			});
		}
	}

	public override void Refresh()
	{
		base.Refresh();
	}

	public override void Hide()
	{
		// base.Hide runs only after the fade finishes; a hide request made during a running
		// animation does nothing.
		if (!m_playing)
		{
			m_playing = true;
			PopupHelper.Fade(base.transform.Find("node_content"), delegate
			{
				m_playing = false;
				base.Hide();
			});
		}
	}

	/// <summary>
	/// Each item is a new instance parented under the list. SetParent keeps the world transform by
	/// default, so local scale is reset to one afterwards.
	/// </summary>
	private void CreateAvatar(AvatarCfgVo vo)
	{
		GameObject hallItem = PathUtil.GetHallItem("item_avatar");
		hallItem.transform.SetParent(m_avatarList.transform);
		hallItem.transform.localScale = Vector3.one;
		ChangeAvatarItemView changeAvatarItemView = hallItem.AddComponent<ChangeAvatarItemView>();
		changeAvatarItemView.SetData(vo);
	}
}
