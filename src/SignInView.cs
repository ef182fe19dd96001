/*
 * Popup view for daily sign-in. The constructor registers the open and close commands, and Awake
 * posts the open command so that SignInMediator exists. Active then asks that mediator to fill the
 * grid through SetValue_List. Each config entry is matched by its day to a fixed slot object and
 * handed to that slot's SignInItemView.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 签到界面
/// </summary>
public class SignInView : UIView
{
    private Transform m_itemList;

    #region
    public SignInView() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = PathUtil.GetHallUIPath("UISignIn");
        AppFacade.Instance.RegisterCommand("command_sign_in", typeof(SignInViewCommand));
        AppFacade.Instance.RegisterCommand("command_close_sign_in", typeof(SignInViewCloseCommand));
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="list">配置表数据</param>
    /// <param name="res">签到数据</param>
    public void SetValue_List(Dictionary<string, SignInCfgVo> list, SignInInfoResult res)
    {
        // The grid's children are cleared before each rebuild, whether the call comes from opening
        // the view or from an info reply.
        GoHelper.ClearChild(m_itemList);
        foreach (var it in list)
        {
            CreateItem(it.Value, res);
        }
    }
    #endregion
    #region 重写函数
    public override void Awake(GameObject go)
    {
        base.Awake(go);
        AppFacade.Instance.SendNotification("command_sign_in", this);
        m_itemList = GoHelper.Get<Transform>(transform, "grid_sign");
    }
    public override void Active()
    {
        base.Active();
        AppFacade.Instance.SendNotification("view_sign_in_init");

        if (m_playing)
        {
            return;
        }

        m_playing = true;

        PopupHelper.Popup(transform.Find("node_content"), () =>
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
        if (m_playing)
        {
            return;
        }

        m_playing = true;
        PopupHelper.Fade(transform.Find("node_content"), () =>
        {
            m_playing = false;
            base.Hide();
        });
    }
    #endregion

    #region 私有方法

    private void CreateItem(SignInCfgVo vo, SignInInfoResult res)
    {
        string[] itemList = {"item_sign_reward_1", "item_sign_reward_2", "item_sign_reward_3", "item_sign_reward_4", "item_sign_reward_5", "item_sign_reward_6", "item_sign_reward_7"};
        var day = vo.day;
        // Slots are found by day, so day 1 uses item_sign_reward_1 and day 7 uses
        // item_sign_reward_7. A day outside 1 to 7 indexes past the array and throws
        // IndexOutOfRangeException.
        Transform tr = GoHelper.Get<Transform>(transform, itemList[day - 1]);
        var item = tr.GetComponent<SignInItemView>();
        // A slot without a SignInItemView gets one added, so later rebuilds reuse the same
        // component.
        if (item == null)
        {
            item = tr.gameObject.AddComponent<SignInItemView>();
        }
        item.SetData(vo, res);
    }
    #endregion
}
