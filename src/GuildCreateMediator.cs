/*
 * Handles guild creation for GuildCreateView. A create request carries the typed name, which it
 * passes to GuildProxy.SendCreate. A create response carries a name, which it shows in a success
 * tip before hiding the view. Both notification bodies must be strings.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildCreateMediator : Mediator
{
    public new const string NAME = "GuildCreateMediator";

    public GuildCreateMediator(GuildCreateView mainView) : base(GuildCreateMediator.NAME, mainView)
    {
        
    }

    private GuildCreateView View
    {
        get { return (GuildCreateView)this.ViewComponent; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("view_guild_create_init_view");
        list.Add("view_guild_send_create_req");
        list.Add("view_guild_send_create_res");
        return list;
    }

    public override void HandleNotification(INotification noti)
    {
        switch (noti.Name)
        {
            case "view_guild_create_init_view":
                {
                    SetValue_InitView();
                    break;
                }
            case "view_guild_send_create_req":
                {
                    SendCreate((string)noti.Body);
                    break;
                }
            case "view_guild_send_create_res":
                {
                    SendCreateRes((string)noti.Body);
                    break;
                }
        }
    }

    private void SetValue_InitView()
    {

    }

    void SendCreate(string name)
    {
        Debug.Log("SendCreate name = " + name);
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        // The proxy is used without a null check, so GuildProxy must already be registered when a
        // create request arrives.
        guildProxy.SendCreate(name);
    }

    /// <summary>
    /// The guild name in the tip comes from the response body, not from the input field.
    /// </summary>
    void SendCreateRes(string name)
    {
        string msg = string.Format("創建{0}公會成功！", name);
        TipsNoticeView.getInstance.ShowTips(msg);
        // Hide runs the view's fade, which is skipped if an animation is already playing.
        View.Hide();
    }
}
