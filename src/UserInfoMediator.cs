/*
 * Connects the user info popup to application data through notifications. It listens for five
 * names. The avatar and title handlers pass the notification body straight to the view. The data
 * handler reads the user, config and guild proxies from the facade. The AI auto handler sends a
 * request through the user proxy instead of touching the view.
 */
using System.Collections.Generic;
public class UserInfoMediator : Mediator
{
    public new const string NAME = "UserInfoMediator";

    public UserInfoMediator(UserInfoView view) : base(NAME, view)
    {

    }

    UserInfoView View
    {
        get { return (UserInfoView)ViewComponent; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    /// <summary>
    /// Each name here has a matching case in HandleNotification, so adding a notification needs an
    /// edit in both places.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("view_user_info_set_data");
        list.Add("view_user_info_update_avatar");
        list.Add("view_user_info_update_flag");
        list.Add("view_user_update_title");
        list.Add("view_user_buff_click_ai_auto");
        return list;
    }

    public override void HandleNotification(INotification noti)
    {
        switch (noti.Name)
        {
            case "view_user_info_set_data":
                OnSetValue_UserInfo();
                break;

            case "view_user_info_update_avatar":
                // Avatar and title bodies are cast to int, so any other body type throws. The flag
                // body below uses as, so a body of the wrong type arrives as null.
                OnSetValue_Avatar((int)noti.Body);
                break;

            case "view_user_info_update_flag":
                OnSetValue_CountyFlag(noti.Body as CountryResVo);
                break;

            case "view_user_update_title":
                OnSetValue_Title((int)noti.Body);
                break;

            case "view_user_buff_click_ai_auto":
                OnClickAIAuto();
                break;
        }
    }

    void OnSetValue_Name(UserResResult info)
    {
        View.SetValue_Name(info);
    }

    void OnSetValue_Avatar(int id)
    {
        View.SetValue_Avatar(id);
    }

    void OnSetValue_CountyFlag(CountryResVo country)
    {
        View.SetValue_CountyFlag(country.code);
    }

    void OnSetValue_Title(int title)
    {
        View.SetValue_Title(title);
    }

    void OnSetValue_Vip()
    {
        View.SetValue_Vip();
    }

    /// <summary>
    /// User fields are written only when both proxies exist, with max exp looked up for the user's
    /// level. The guild label falls back to the localized txt_guild_name_null text unless a guild
    /// proxy exists with Gid above zero.
    /// </summary>
    void OnSetValue_UserInfo()
    {
        UserProxy mUserProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        ConfigProxy mConfigProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        if (mUserProxy != null && mConfigProxy != null)
        {
            UserResResult info = mUserProxy.UserInfo;
            View.SetValue_UserInfo(info, mConfigProxy.GetLeveMaxExp(info.level));
        }

        GuildProxy mGuildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        var guildName = StringUtil.GetI18nText("txt_guild_name_null");
        if (mGuildProxy != null && mGuildProxy.Gid > 0)
        {
            guildName = mGuildProxy.Info.name;
        }
        View.SetValue_GuildName(guildName);
    }

    void OnClickAIAuto()
    {
        UserProxy mUserProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        // Requests the inverse of the stored flag, for example true sends false; the view itself
        // is not changed here.
        bool use = !mUserProxy.UserInfo.useHighLevelAiAuto;
        mUserProxy.SendUpdateHighLevelAIAuto(use);
    }
}
