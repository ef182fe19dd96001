/*
 * Popup showing the gift for one VIP level. The constructor registers VipGiftViewCommand, and
 * Awake sends this view to that command. Each Active sends VIEW_VIP_GIFT_INIT with the level
 * stored in data, which VipGiftMediator answers by calling OpenVipGiftReward. m_playing stops open
 * and close tweens from overlapping.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using DG.Tweening;
using PureMVC.Interfaces;

public class VipGiftView : UIView
{
    #region Public methods
    public VipGiftView():
        base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = PathUtil.GetHallUIPath("UIVipGift");

        AppFacade.Instance.RegisterCommand(NotiConst.COMMAND_VIP_GIFT, typeof(VipGiftViewCommand));
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        AppFacade.Instance.SendNotification(NotiConst.COMMAND_VIP_GIFT, this);
    }

    public override void Active()
    {
        base.Active();
        // The init notification goes out before the tween guard, so content refreshes even while a
        // tween is still running.
        AppFacade.Instance.SendNotification(NotiConst.VIEW_VIP_GIFT_INIT, GetVipLevel());

        // If a tween is already running, no new popup tween starts.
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

    int GetVipLevel()
    {
        // data is cast straight to int, so the view must be shown with an int level.
        return (int)data;
    }

    public override void Hide()
    {
        // Hide is ignored during a tween. Otherwise the fade plays first and base.Hide runs only
        // in its completion callback, so the panel stays visible until the fade ends.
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

    public void OpenVipGiftReward(int vipLevel, List<RewardCfgVo> rewardList)
    {
        Button btn_ensuer = GoHelper.Get<Button>(transform, "btn_ensure");
        // Listeners are cleared first because this runs on every Active; without that, each open
        // would add another click handler.
        btn_ensuer.onClick.RemoveAllListeners();
        btn_ensuer.onClick.AddListener(delegate ()
        {
            Hide();
            UIView.ShowUI<MailView>();
        });

        Text txt_vip = GoHelper.Get<Text>(transform, "txt_vip");
        txt_vip.text = string.Format("VIP{0}", vipLevel);

        string str = string.Format(StringUtil.GetI18nText("txt_vip_gift_name"), vipLevel);
        Text txt_gift_1 = GoHelper.Get<Text>(transform, "txt_gift_1");
        txt_gift_1.text = str;

        Text txt_name_gift = GoHelper.Get<Text>(transform, "txt_name_gift");
        // The gift name acts as a fallback here and is overwritten below with the first reward's
        // name when there is one.
        txt_name_gift.text = str;

        if (rewardList.Count > 0)
        {
            RewardCfgVo vRewardCfgVo = rewardList[0];
            ItemGeneralVo item = ItemUtil.GetItemGeneralVo(vRewardCfgVo);
            // An unresolvable reward is logged and returns early, leaving the icon unchanged and
            // the fallback name shown.
            if (item == null)
            {
                Debug.LogFormat("Vip Gift Reward Error, Invalid reward, type = {0}, id = {1}", vRewardCfgVo.type, vRewardCfgVo.type_id);
                return;
            }
            Image img_icon = GoHelper.Get<Image>(transform, "img_icon");
            img_icon.sprite = item.GetIconSprite();
            Text txt_name_giffit = GoHelper.Get<Text>(transform, "txt_name_gift");
            // Quantity is appended only when it is above 1; for example, 5 reads as name×5.
            if (vRewardCfgVo.quantity > 1)
            {
                txt_name_giffit.text = item.Name + "×" + vRewardCfgVo.quantity;
            }
            else
            {
                txt_name_giffit.text = item.Name;
            }
        }
    }
    #endregion
}
