/*
 * Add-friend popup. Awake caches the list container and wires the search button, so non-empty
 * input is posted as a search notification. CreateItems rebuilds the list from whatever users the
 * mediator passes in. Opening the popup posts the init notification that makes the mediator fill
 * the list with recommendations.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class FriendAddView : UIView
{
	Transform m_list;
	public FriendAddView() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
	{
		uiPath = PathUtil.GetHallUIPath("UIFriendAdd");

        AppFacade.Instance.RegisterCommand("COMMAND_FRIEND_ADD", typeof(FriendAddViewCommand));
	}

	public void CreateItems(List<BriefUserInfoVo> friends)
	{
        Debug.Log("OnInitView friends" + friends.Count);
		// Existing rows are cleared first, so each call replaces the list rather than appending to
		// it.
		GoHelper.ClearChild(m_list);
		foreach(var friend in friends)
		{
			var go = PathUtil.GetHallItem("item_friend_add");
			go.transform.SetParent(m_list);
			// SetParent keeps world scale by default, so local scale is reset to one to keep rows
			// at their prefab size inside the container.
			go.transform.localScale = Vector3.one;
			var friendItemView = go.AddComponent<FriendAddItemView>();
			friendItemView.InitView(friend);
		}
	}

	public override void Awake (GameObject go)
	{
		base.Awake (go);
		AppFacade.Instance.SendNotification("COMMAND_FRIEND_ADD", this);
		m_list = GoHelper.Get<Transform>(transform, "content_add");
        InputField m_searchInput = GoHelper.Get<InputField>(transform, "InputField");
        if(m_searchInput != null)
        {
            m_searchInput.keyboardType = TouchScreenKeyboardType.Default;
            m_searchInput.onValueChanged.AddListener((string text)=>
            {
                Debug.Log("m_searchInput text " + m_searchInput.text);
            });
        }
        Button m_search = GoHelper.Get<Button>(transform, "bnt_search");
        if(m_search != null) m_search.onClick.AddListener(()=>
        {
            // Empty input sends nothing; the text is not trimmed, so a lone space is still
            // searched.
            if((m_searchInput != null) && m_searchInput.text.Length > 0)
            {
			AppFacade.Instance.SendNotification("VIEW_FRIEND_ADD_SEND_SEARCH", m_searchInput.text);
        	}
        });
	}

	public override void Active ()
	{
		base.Active ();
        AppFacade.Instance.SendNotification("VIEW_FRIEND_INIT_ADD");
		if (m_playing) {
			return;
		}
		m_playing = true;
		PopupHelper.Popup(transform.Find("node_content"), () => {
			m_playing = false;
		});
	}

    public override void Refresh ()
    {
        base.Refresh();
    }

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
