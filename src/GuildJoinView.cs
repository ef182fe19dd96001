/*
 * Guild search popup. Awake sends this view to command_guild_join, hooks the search button and
 * clears the result list; a search takes the typed name, empties the field and posts
 * view_guild_join_search. The public methods switch between the waiting indicator, the
 * empty-result tip and the list exposed through ScrollDynamicContent, and m_playing keeps open and
 * close animations from overlapping.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using PureMVC.Interfaces;

/// <summary>
/// 公会搜索界面
/// </summary>
public class GuildJoinView : UIView
{
    public GuildJoinView()
        : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = PathUtil.GetHallUIPath("UIGuildSearch");
        AppFacade.Instance.RegisterCommand("command_guild_join", typeof(GuildJoinViewCommand));
        AppFacade.Instance.RegisterCommand("command_close_guild_join", typeof(GuildJoinViewCloseCommand));
    }
    private ScrollDynamicContent m_scrollDynamicContent;

    Transform m_waiting;

    Text m_tips;


    /// <summary>
    /// 获得scroll组件
    /// </summary>
    /// <returns></returns>
    public ScrollDynamicContent GetScrollDyanmicContent()
    {
        // Null until Awake has run.
        return m_scrollDynamicContent;
    }

    /// <summary>
    /// 展示公会列表
    /// </summary>
    /// <param name="guildList"></param>
    public void ShowGuildList(List<GuildInfoProfile> guildList)
    {
    }


    public void OnClickSerach()
    {
        var input = GoHelper.Get<Text>(transform, "txt_input");
        string searchName = input.text;
        // The field is emptied before the request, so the name survives only in the notification
        // body; an empty name is still sent.
        input.text = string.Empty;
        //发送搜索请求
        AppFacade.Instance.SendNotification("view_guild_join_search", searchName);
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);

        AppFacade.Instance.SendNotification("command_guild_join", this);

        var btn_search = GoHelper.Get<Button>(transform, "btn_search");
        btn_search.onClick.AddListener(OnClickSerach);


        var guildListRoot = GoHelper.Get<Transform>(transform, "search_content");
        m_scrollDynamicContent = guildListRoot.GetComponent<ScrollDynamicContent>();
        // Removes any rows already under the list root, leaving it empty until the scroll content
        // is filled.
        GoHelper.ClearChild(guildListRoot);

        m_waiting = GoHelper.Get<Transform>(transform, "waiting");
        m_waiting.gameObject.SetActive(false);

        m_tips = GoHelper.Get<Text>(transform, "txt_search");
    }

    public override void Active()
    {
        base.Active();
        // Sent on every activation, even when the popup animation is skipped.
        AppFacade.Instance.SendNotification("view_guild_join_init_view");
        if(m_playing)
        {
            return;
        }
        m_playing = true;

        PopupHelper.Popup(transform.Find("node_content"), ()=>
        {
          m_playing = false;
        });
    }

    public override void Refresh()
    {
        base.Refresh();
    }

    public override void Hide()
    {
        if(m_playing)
        {
            return;
        }

        m_playing = true;

        PopupHelper.Fade(transform.Find("node_content"), ()=>
        {
            m_playing = false;

            base.Hide();
        });
    }

    public void GuildListWaitingForRefresh()
    {
        m_tips.gameObject.SetActive(false);
        m_waiting.gameObject.SetActive(true);
        // Init(0) empties the list while the waiting indicator shows, and the empty-result tip is
        // hidden.
        m_scrollDynamicContent.Init(0);
    }

    public void HideWaiting()
    {
        m_waiting.gameObject.SetActive(false);
    }

    public void ShowEmptyList(string searchName)
    {
        m_tips.gameObject.SetActive(true);
        // The localized text is used as a format string with the searched name as argument {0}.
        m_tips.text = string.Format(StringUtil.GetI18nText("txt_guild_search_empty"), searchName);
    }

    private void InitView()
    {
        
    }
}
