/*
 * Bridges the guild declaration popup to guild data: when command_guild_declaration_init arrives,
 * it looks up GuildProxy through AppFacade and passes the guild's current introduction to the
 * view, which shows it as the input's placeholder text.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;

/// <summary>
/// 公会宣言
/// </summary>
public class GuildDeclarationMediator : Mediator, IMediator
{
    public const string NAME = "GuildDeclarationMediator";
    public GuildDeclarationMediator(GuildDeclarationView mainView)
        : base(NAME, mainView)
    {

    }

    /// <summary>
    /// Typed access to the view given to the constructor; the cast holds because the constructor
    /// only accepts a GuildDeclarationView.
    /// </summary>
    GuildDeclarationView View
    {
        get
        {
            return (GuildDeclarationView)ViewComponent;
        }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }
    public override IList<string> ListNotificationInterests()
    {
        IList<string> interests = new List<string>();
        interests.Add("command_guild_declaration_init");
        return interests;
    }
    public override void HandleNotification(PureMVC.Interfaces.INotification noti)
    {
        string notificationName = noti.Name;
        switch (notificationName)
        {
            case "command_guild_declaration_init":
                SetValue_InitView();
                break;
        }
    }
    private void SetValue_InitView()
    {
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        // Without a registered GuildProxy the view is left as it was.
        if (guildProxy != null)
        {
            View.SetValue_InitView(guildProxy.Info.introduction);
        }
    }
}
