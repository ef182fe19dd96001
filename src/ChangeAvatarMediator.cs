/*
 * Connects the avatar picker view to the proxies: the init notification fills the view with the
 * configured avatar list, and the hit notification from an avatar item sends the chosen avatar
 * through the user proxy and closes the view. Only the two names returned by
 * ListNotificationInterests reach HandleNotification.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections;
using UnityEngine;

public class ChangeAvatarMediator : Mediator
{
    //View组件名称. 通过此来获取视图
    public new const string NAME = "ChangeAvatarMediator";

    //对应于各mediator
    public ChangeAvatarMediator(ChangeAvatarView view)
        : base(NAME, view)
    {
    }

    //在注册层内部提供方便访问的object
    private ChangeAvatarView View
    {
        get { return (ChangeAvatarView)this.ViewComponent; }
    }

    //只调用一次 当mediator被注册时
    public override void OnRegister()
    {
        base.OnRegister();
    }

    //关心的事件列表
    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();

        list.Add("view_change_avatar_init");
        list.Add("view_change_avatar_hit");

        return list;
    }

    //处理由facade传来的事件.  
    public override void HandleNotification(INotification noti)
    {
        switch (noti.Name)
        {
            case "view_change_avatar_init":
                OnInitView();
                break;
            case "view_change_avatar_hit":
                // The body is cast with as, so a body that is not an AvatarCfgVo arrives as null.
                OnChangeAvatar(noti.Body as AvatarCfgVo);
                break;
        }
    }


    #region
    private void OnInitView()
    {
        ConfigProxy configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        if (configProxy != null)
        {
            View.ShowAvatars(configProxy.Cfg.User.avatar_list);
        }
    }

    private void OnChangeAvatar(AvatarCfgVo vo)
    {
        UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        if (userProxy != null)
        {
            userProxy.SendUserUpdateAvatar(vo);
        }

        // The view is hidden even when no UserProxy is registered and nothing was sent.
        View.Hide();
    }
    #endregion
}
