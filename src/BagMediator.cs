/*
 * Mediator between PureMVC notifications and the BagView. It handles notifications for tab
 * switches, currency updates, item use, box opening and reward results. ShowItem rebuilds the
 * visible list from ItemProxy's items and ConfigProxy's item configs. Item use is forwarded to
 * ItemProxy.SendItemUse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class BagMediator : Mediator, IMediator {

    public const string NAME = "BagMediator";

    public BagMediator(BagView view)
        : base(NAME, view)
    {
        Debug.Log("------ BagMediator");
    }

    // Cast the viewComponent to its actual type.
    private BagView View
    {
        get
        {
            return (BagView)ViewComponent;
        }
    }
    public override void OnRegister()
    {
        base.OnRegister();
        Debug.Log("------ OnRegister");
    }


    public override IList<string> ListNotificationInterests()
    {
        Debug.Log("------ ListNotificationInterests");
        // Only these names reach HandleNotification; "ui_bag_view_on_use_item" and
        // "ui_bag_view_open_box_ui" come from the item views.
        IList<string> notificationList = new List<string>
        {
            "ui_bag_view_tag_all",
            "ui_bag_view_tag_box",

            "ui_bag_view_open_box_ui", //-- 显示开箱界面

            "ui_bag_view_on_use_item",
            "ui_bag_view_currency",

            "ui_bag_view_result",

            "view_update_coin_gen",
        };
        return notificationList;
    }

    public override void HandleNotification(INotification noti)
    {
        Debug.Log("------ BagMediator::HandleNotification");
        switch (noti.Name)
        {

            // Besides refreshing the currency, this redraws whichever tab is current, because
            // counts may have changed.
            case  "ui_bag_view_currency":
                updateCurrency();
                ShowItem(View.BagTab);
            break;
            case "view_update_coin_gen":
                updateCurrency();
                break;
            case "ui_bag_view_tag_all":
                ShowItem(enBagTab.enBagTab_All);
                break;
            case "ui_bag_view_tag_box":
                ShowItem(enBagTab.enBagTab_Box);
                break;
            case "ui_bag_view_open_box_ui":
                ShowOpenBoxUI(noti.Body as BagBoxView);
                break;
            case "ui_bag_view_on_use_item":
                KeyValuePair<string,int> useItem = (KeyValuePair<string, int>)noti.Body;
                OnUseItem(useItem.Key,useItem.Value);
                break;
            case "ui_bag_view_result":
                ShowResultItem((KeyValuePair<string, List<RewardVo>>)noti.Body);
                break;
        }
    }


    #region -------------------------

    public void ShowItem(enBagTab tab)
    {
        // The list is cleared and the tab stored first, so each call fully replaces what the view
        // shows.
        View.clearItemList();
        View.BagTab = tab;

        ItemProxy proxy = AppFacade.Instance.RetrieveProxy(ItemProxy.NAME) as ItemProxy;
        List<BagItemVo> list = proxy.GetItems();

        // check has item
        int has_item = 0;

        ConfigProxy configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;

        foreach (BagItemVo cfg in list)
        {
            BagItemVo vo = cfg;
            // Empty stacks are skipped without a log. Items with no config are skipped with a log
            // message.
            if (vo.GetNum() <= 0) continue;

            ItemCfgVo item_cfg = configProxy.GetItem(vo.typeId);
            if (item_cfg == null)
            {
                Debug.LogFormat("Item Error, Invalid item type_id = {0}", vo.typeId);
                continue;
            }

            switch (tab)
            {
                case enBagTab.enBagTab_All:
                    break;
                case enBagTab.enBagTab_Box:
                    // The box tab keeps only items whose config type is "box"; the all tab keeps
                    // every item.
                    if (item_cfg.type != "box") // 只有箱子
                        continue;
                    break;
            }

            // A stackable item adds one row carrying its full count. A non-stackable item with
            // count 3 adds three rows with num 1, and each row counts toward has_item.
            if(item_cfg.stackable)
            {
                BagItemData data = new BagItemData();
                data.typeId = vo.typeId;
                data.num = vo.GetNum();
                data.rarity = (enQuality)item_cfg.rarity;
                data.createDateline = vo.createDateline;
                data.useDateline = vo.useDateline;
                data.endDateline = vo.endDateline;
                View.addBagItem(data, tab);
                ++has_item;
            }
            else
            {
                int num = vo.GetNum();
                for (int i = 0; i < num; ++i)
                {
                    BagItemData data = new BagItemData();
                    data.typeId = vo.typeId;
                    data.num = 1;
                    data.rarity = (enQuality)item_cfg.rarity;
                    data.createDateline = vo.createDateline;
                    data.useDateline = vo.useDateline;
                    data.endDateline = vo.endDateline;
                    View.addBagItem(data, tab);
                    ++has_item;
                }
            }

        }
        // The empty-list tip shows only when no row was added for the chosen tab.
        View.SetEmptyTips(has_item == 0 ? true : false);
    }

    public void ShowOpenBoxUI(BagBoxView vo)
    {
        View.showOpenBoxUI(vo);
    }

    public void OnUseItem(string typeId, int num)
    {
        ItemProxy proxy = AppFacade.Instance.RetrieveProxy(ItemProxy.NAME) as ItemProxy;
        // The mediator only forwards the request; refreshing the list depends on later
        // notifications such as "ui_bag_view_currency".
        proxy.SendItemUse(typeId, num);

    }


    #endregion

    public void updateCurrency()
    {
        UIUtil.UpdateTopCurrency(View);
    }

    private void ShowResultItem(KeyValuePair<string, List<RewardVo>> content)
    {
        string name = content.Key;
        List<RewardVo> awardList = content.Value;
        // The key is passed through as the name, and the reward list goes to the view to display.
        View.ShowResultBagItem(name, awardList);
    }


}
