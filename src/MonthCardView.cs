/*
 * Builds the month card popup from values given by MonthCardMediator. The constructor registers
 * the commands that create and remove that mediator, and Awake triggers its creation. Active asks
 * the mediator for data, which comes back through SetItem_MonthCard. That method shows either the
 * purchase description or the running-card description, and rewires the single button to report
 * the card's active flag.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class MonthCardView : UIView
{
    Button m_welfare;

    Transform m_storeDesc;
    Transform m_getGemDesc;

    public MonthCardView()
        : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = PathUtil.GetHallUIPath("UIMonthcard");
        AppFacade.Instance.RegisterCommand("command_month_card", typeof(MonthCardViewCommand));
        AppFacade.Instance.RegisterCommand("command_close_month_card", typeof(MonthCardViewCloseCommand));
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        // Hands this view to MonthCardViewCommand, which wraps it in a new MonthCardMediator.
        AppFacade.Instance.SendNotification("command_month_card", this);

        m_welfare = GoHelper.Get<Button>(transform, "btn_welfare");
        
        var content = GoHelper.Get<Transform>(transform, "node_content");
        m_storeDesc = content.Find("content_1");
        m_getGemDesc = content.Find("content_2");

        // Both descriptions start hidden; SetItem_MonthCard turns on one of them.
        m_storeDesc.gameObject.SetActive(false);
        m_getGemDesc.gameObject.SetActive(false);
    }

    public override void Active()
    {
        base.Active();
        AppFacade.Instance.SendNotification("view_month_card_set_data");

        if (m_playing)
            return;

        m_playing = true;
        PopupHelper.Popup(transform.Find("node_content"), delegate()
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
            return;

        m_playing = true;
        PopupHelper.Fade(transform.Find("node_content"), delegate()
        {
            m_playing = false;
            base.Hide();
        });
    }

    public void SetItem_MonthCard(bool active, bool unget, int day, List<RewardCfgVo> rewardList)
    {
        var btn = m_welfare;
        // Listeners are cleared on each call, so repeated refreshes leave one click handler.
        btn.onClick.RemoveAllListeners();
        // An already claimed reward disables the button. With no active card the mediator passes
        // unget as true, so the purchase path stays clickable.
        btn.interactable = unget ? true : false;

        if (!active)
        {
            m_storeDesc.gameObject.SetActive(true);
            m_getGemDesc.gameObject.SetActive(false);

            var text1 = GoHelper.Get<Text>(m_storeDesc, "txt_1");
            var text2 = GoHelper.Get<Text>(m_storeDesc, "txt_2");
            // Fallback text used when no month card product id is found or no configured product
            // matches it.
            string gem = "寶石1200";

            int productId = StoreUtil.GetMonthCardProductId();
            // The product list is scanned for the entry with the month card product id, and its
            // gem amount replaces the fallback.
            if (productId > 0)
            {
                var configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
                foreach (var item in configProxy.Cfg.Product.list)
                {
                    if (item.Value.id == productId)
                    {
                        gem = string.Format("寶石{0}", StoreUtil.GetGem(item.Value));
                        break;
                    }
                }
            }

            text1.text = string.Format("每月<color=#f6d33f>首儲       {0}，</color>即可<color=#f6d33f>獲得月卡福利。</color>", gem);

            // 99 stays as the shown amount when the reward list is empty, its first entry is null
            // or no item data is found for it.
            int num = 99;
            ItemGeneralVo itemVo = null;

            // Only the first configured reward is displayed: currency rewards show the quantity,
            // other rewards show the item name.
            if (rewardList.Count > 0 && rewardList[0] != null)
            {
                itemVo = ItemUtil.GetItemGeneralVo(rewardList[0]);
                var rewardVo = rewardList[0];

                if (itemVo != null)
                {
                    num = rewardList[0].quantity;

                    var quantity = GoHelper.Get<Text>(transform, "txt_quantity");
                    if (rewardVo.type == "currency")
                    {
                        quantity.text = num.ToString();
                    }
                    else
                    {
                        quantity.text = itemVo.Name;
                    }

                    var igmIcon = GoHelper.Get<Image>(transform, "img_reward_icon");
                    igmIcon.sprite = itemVo.GetIconSprite();
                }
            }

            text2.text = string.Format("每天可<color=#64f217>免费领取       {0}</color> 哦！", num);

            btn.onClick.AddListener(() =>
            {
                AppFacade.Instance.SendNotification("view_month_card_reward_month_card", active);
            });
        }
        else
        {
            btn.onClick.AddListener(() =>
            {
                AppFacade.Instance.SendNotification("view_month_card_reward_month_card", active);
            });

            m_storeDesc.gameObject.SetActive(false);
            m_getGemDesc.gameObject.SetActive(true);
            
            var text2 = GoHelper.Get<Text>(m_getGemDesc, "txt_2");
            var text = GoHelper.Get<Text>(m_welfare.transform, "Text");
            text.text = "領取";

            // The remaining-days count drops by one once today's reward is claimed. For example,
            // with day 10 an unclaimed card shows 10 and a claimed one shows 9.
            if (unget)
            {
                text.text = "領取"; 
                text2.text = string.Format("到期时间：<color=#f6d33f>剩余</color><color=#64f217> {0} </color><color=#f6d33f> 天</color>", day);
            }
            else
            {
                text.text = "已領取"; 
                text2.text = string.Format("到期时间：<color=#f6d33f>剩余</color><color=#64f217> {0} </color><color=#f6d33f> 天</color>", day-1);
            }
        }
    }
}
