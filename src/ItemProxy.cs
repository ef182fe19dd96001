/*
 * Keeps the player's bag as a list of BagItemVo and answers count and lookup queries over it. It
 * also sends sell and use requests to the hall server. Each request goes through
 * NetHelper.Instance.Send with a callback. The callback shows a tip, asks UserProxy to refresh the
 * player's info, writes the returned value into the cached UserInfo, and posts notifications such
 * as "ui_bag_view_currency" so the bag and hall views redraw. Item ids are compared as strings
 * throughout, and SendItemUse uses fixed id values to pick the handler, and with it the response
 * type. SetBagItems must run before any query, since every loop reads m_bagItems directly.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using PureMVC.Patterns;
using DG.Tweening;

public class ItemProxy : Proxy, IProxy
{
    /// <summary>
    /// Key under which this proxy is registered and later retrieved through AppFacade.RetrieveProxy
    /// by other classes.
    /// </summary>
    public static string NAME = "ItemProxy";

    /// <summary>
    /// Stays null until SetBagItems runs. SetBagItems stores the caller's list reference, so later
    /// changes to that list are seen here.
    /// </summary>
    public List<BagItemVo> m_bagItems = null;
    public ItemProxy() : base(NAME)
    {

    }
    ~ItemProxy()
    {

    }

    public List<BagItemVo> GetItems()
    {
        return m_bagItems;
    }

    /// <summary>
    /// Sums GetNum over every entry with a matching typeId, so an item spread over several bag
    /// entries is totalled. For example, two entries of type "5" holding 3 and 4 give 7, and a type
    /// not in the bag gives 0.
    /// </summary>
    public int GetItemNum(string typeId)
    {
        int num = 0;
        foreach (BagItemVo vo in m_bagItems)
        {
            if (typeId == vo.typeId)
            {
                num += vo.GetNum();
            }
        }
        return num;
    }

    /// <summary>
    /// Takes a numeric id and compares its decimal text with the string typeId. It returns the
    /// first match in list order, or null when none matches. For example, 12 matches only an entry
    /// whose typeId is exactly "12".
    /// </summary>
    public BagItemVo getItem(int typeId)
    {
        foreach (BagItemVo vo in m_bagItems)
        {
            if (typeId.ToString() == vo.typeId)
            {
                return vo; 
            }
        }
        return null;
    }

    /// <summary>
    /// Counts the boxes that can be opened now and skips non-box entries. When GetKeyNum is
    /// negative, the whole quantity counts; otherwise the key number caps it. For example, quantity
    /// "5" adds 3 when keyNum is 3, and adds 5 when keyNum is -1.
    /// </summary>
    public int GetOpenableBoxNum()
    {
        int num = 0;
        foreach (var item in m_bagItems)
        {
            if (!ItemUtil.IsBox(item.typeId))
            {
                continue;
            }
            int keyNum = ItemUtil.GetKeyNum(item.typeId);
            if(keyNum < 0)
            {
                // quantity is a string read with int.Parse, so it must hold a plain integer.
                num += int.Parse(item.quantity);

            } else
            {
                num += Mathf.Min(int.Parse(item.quantity), keyNum);
            }
        }

        return num;
    }


    public void SetBagItems(List<BagItemVo> items)
    {
        this.m_bagItems = items;
    }

    /// <summary>
    /// True when getRenameCardId finds a card. It relies on string.Empty being the result when
    /// there is no card.
    /// </summary>
    public bool hasRenameCard()
    {
        string cardId = getRenameCardId();
        if (cardId != string.Empty)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the typeId of the first entry in list order that ItemUtil.IsRenameCard accepts, or
    /// string.Empty when there is none. Both hasRenameCard and SendRenameItemUse test for that
    /// empty result.
    /// </summary>
    public string getRenameCardId()
    {
        foreach(BagItemVo vo in m_bagItems)
        {
            if (ItemUtil.IsRenameCard(vo.typeId))
            {
                return vo.typeId;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Sells num units of typeId. The callback reads the item name from the captured typeId and
    /// adds the server's reward list to the tip. It then refreshes player info through UserProxy
    /// and posts "ui_bag_view_currency". This method never changes m_bagItems itself.
    /// </summary>
    public void SendItemSell(string typeId, int num)
    {
        ItemSellReq req = new ItemSellReq();
        req.id = typeId;
        req.quantity = num;
        NetHelper.Instance.Send<ItemSellRes>(enServerType.Hall, "itemSell", req, (ItemSellRes res)=> {

            List<RewardVo> items = res.result;

            string name = ItemUtil.GetName(typeId);
            string strItems = ItemUtil.GetRewardTips(items);
            string content = string.Format("[{0}]出售成功,獲得", name);
            content += strItems;
            TipsNoticeView.getInstance.ShowTips(content);

            UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
            if (userProxy != null)
            {
                userProxy.SendMeImportantInfo();
            }
            AppFacade.Instance.SendNotification("ui_bag_view_currency", null);
        });
    }

    /// <summary>
    /// Routes by the typeId string. Each listed group of ids goes to its own handler, which reads a
    /// different response type and updates a different cached field; any other id falls to
    /// SendUseNormalItem. req.data stays null on every path here; only SendRenameItemUse fills it.
    /// A new special item needs its own branch, otherwise its response is read as ItemUseRes.
    /// </summary>
    public void SendItemUse(string typeId, int num)
    {
        ItemUseReq req = new ItemUseReq();
        req.id = typeId;
        req.quantity = num;
        req.data = null;
        if(typeId == ItemConst.DoubleExp_4h || typeId == ItemConst.DoubleExp_24h || typeId == ItemConst.DoubleExp_7d) {
            SendUseDoubleExpItem(req);
        } else if(typeId == ItemConst.RecordCardTool_4h || typeId == ItemConst.RecordCardTool_24h || typeId == ItemConst.RecordCardTool_7d) {
            SendUseRecodeCardToolItem(req);
        } else if (typeId == ItemConst.HistoryRecordTool_4h || typeId == ItemConst.HistoryRecordTool_24h || typeId == ItemConst.HistoryRecordTool_7d) {
            SendUseHistoryRecordToolItem(req);
        } else if(typeId == ItemConst.HighLevelAIAutoTool) {
            SendUseHighLvAIAutoToolItem(req);
        } else if(typeId == ItemConst.PlayTipsTool) {
            SendUsePlayTipsToolItem(req);
        } else if(typeId == ItemConst.Eraser) {
            SendUseEraseToolItem(req);
        }else if(typeId == ItemConst.MonthCard) {
            SendUseMonthCard(req);
        }else
            SendUseNormalItem(req);
    }

    /// <summary>
    /// Uses the first rename card found and spends one. The new name travels in req.data as a
    /// RenameReq. If the bag has no rename card, nothing is sent.
    /// </summary>
    public void SendRenameItemUse(string newName)
    {
        string cardId = getRenameCardId();
        if(cardId == string.Empty)
        {
            return;
        }
        ItemUseReq req = new ItemUseReq();
        req.id = cardId;
        req.quantity = 1;
        RenameReq rename = new RenameReq();
        rename.name = newName;
        req.data = rename;
        NetHelper.Instance.Send<RenameRes>(enServerType.Hall, "itemUse", req, (RenameRes res) => {
            // On a false result only a failure tip is shown, and the cached user name stays
            // unchanged.
            if (res.result == false)
            {
                string content = "使用改名卡失敗";
                TipsNoticeView.getInstance.ShowTips(content);
                return;
            }
            else
            {
                UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
                UserResResult user = userProxy.UserInfo;
                // The cached name is set before the refresh and the hall update notification, so
                // the hall view shows the new name at once.
                user.name = newName;
                userProxy.SendMeImportantInfo();
                AppFacade.Instance.SendNotification("ui_VIEW_HALL_UPDATE_INFO", null);
                string content = StringUtil.GetI18nText("text_modify_name_success");
                TipsNoticeView.getInstance.ShowTips(content);
                return;
            }
        });
    }

    /// <summary>
    /// The returned doubleExp value is copied as is into the cached buff. The log converts it from
    /// UTC for display only.
    /// </summary>
    private void SendUseDoubleExpItem(ItemUseReq req) {
        NetHelper.Instance.Send<ItemDoubleExpRes>(enServerType.Hall, "itemUse", req, (ItemDoubleExpRes res) => {
            Debug.LogFormat("双倍时间截止 = {0}", TimeUtil.GetLocalDateTimeFromUtc(res.result.doubleExp));
            string content = string.Format(StringUtil.GetI18nText("text_item_use_success"), ItemUtil.GetName(req.id));
            TipsNoticeView.getInstance.ShowTips(content);
            UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
            userProxy.SendMeImportantInfo();
            UserResResult userInfo = userProxy.UserInfo;
            userInfo.buff.doubleExp = res.result.doubleExp;
            AppFacade.Instance.SendNotification("ui_VIEW_HALL_UPDATE_INFO", null);
            AppFacade.Instance.SendNotification("ui_bag_view_currency", null);
        });
    }

    private void SendUseHighLvAIAutoToolItem(ItemUseReq req) {
        NetHelper.Instance.Send<ItemHighLevelAIAutoRes>(enServerType.Hall, "itemUse", req, (ItemHighLevelAIAutoRes res) => {
            Debug.LogFormat("高階代打次數 = {0}", res.result.highLevelAiAuto);
            string content = StringUtil.GetI18nText("text_item_use_high_ai_auto_s");
            TipsNoticeView.getInstance.ShowTips(content);
            UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
            // This is the only use handler that checks userProxy for null. The hall update
            // notification is sent in either case.
            if (userProxy != null)
            {
                userProxy.SendMeImportantInfo();
                UserResResult userInfo = userProxy.UserInfo;
                userInfo.buff.highLevelAiAuto = res.result.highLevelAiAuto;
            }
            AppFacade.Instance.SendNotification("ui_VIEW_HALL_UPDATE_INFO", null);
        });
    }
    private void SendUsePlayTipsToolItem(ItemUseReq req)
    {
        NetHelper.Instance.Send<ItemPlayTipsToolRes>(enServerType.Hall, "itemUse", req, (ItemPlayTipsToolRes res) => {
            Debug.LogFormat("高階提示次數 = {0}", res.result.highLevelAiTips);
            string content = string.Format(StringUtil.GetI18nText("text_item_use_success"), ItemUtil.GetName(req.id));
            TipsNoticeView.getInstance.ShowTips(content);
            UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
            userProxy.SendMeImportantInfo();
            UserResResult userInfo = userProxy.UserInfo;
            userInfo.buff.highLevelAiTips = res.result.highLevelAiTips;
            AppFacade.Instance.SendNotification("ui_VIEW_HALL_UPDATE_INFO", null);
            AppFacade.Instance.SendNotification("ui_bag_view_currency", null);
        });
    }
    private void SendUseRecodeCardToolItem(ItemUseReq req)
    {
        NetHelper.Instance.Send<ItemRecodeCardRes>(enServerType.Hall, "itemUse", req, (ItemRecodeCardRes res) => {
            Debug.LogFormat("记牌器有效时间截止 = {0}", TimeUtil.GetLocalDateTimeFromUtc(res.result.countCard));
            string content = string.Format(StringUtil.GetI18nText("text_item_use_success"), ItemUtil.GetName(req.id));
            TipsNoticeView.getInstance.ShowTips(content);
            UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
            userProxy.SendMeImportantInfo();
            UserResResult userInfo = userProxy.UserInfo;
            userInfo.buff.countCard = res.result.countCard;
            AppFacade.Instance.SendNotification("ui_VIEW_HALL_UPDATE_INFO", null);
            AppFacade.Instance.SendNotification("ui_bag_view_currency", null);
        });
    }
    private void SendUseHistoryRecordToolItem(ItemUseReq req)
    {
        NetHelper.Instance.Send<ItemHistoryRecordRes>(enServerType.Hall, "itemUse", req, (ItemHistoryRecordRes res) => {
            Debug.LogFormat("歷史記錄器有效时间截止 = {0}", TimeUtil.GetLocalDateTimeFromUtc(res.result.historyRecord));
            string content = string.Format(StringUtil.GetI18nText("text_item_use_success"), ItemUtil.GetName(req.id));
            TipsNoticeView.getInstance.ShowTips(content);
            UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
            userProxy.SendMeImportantInfo();
            UserResResult userInfo = userProxy.UserInfo;
            userInfo.buff.historyRecord = res.result.historyRecord;
            AppFacade.Instance.SendNotification("ui_VIEW_HALL_UPDATE_INFO", null);
            AppFacade.Instance.SendNotification("ui_bag_view_currency", null);
        });
    }
    /// <summary>
    /// The response value goes into gameStat.disconnectCount, not into buff like the other
    /// handlers.
    /// </summary>
    private void SendUseEraseToolItem(ItemUseReq req) {
        NetHelper.Instance.Send<ItemEraseToolRes>(enServerType.Hall, "itemUse", req, (ItemEraseToolRes res) => {
            Debug.LogFormat("掉線數 = {0}", res.result.disconnectCount);
            string content = string.Format(StringUtil.GetI18nText("text_item_use_success"), ItemUtil.GetName(req.id));
            TipsNoticeView.getInstance.ShowTips(content);
            UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
            userProxy.SendMeImportantInfo();
            UserResResult userInfo = userProxy.UserInfo;
            userInfo.gameStat.disconnectCount = res.result.disconnectCount;
            AppFacade.Instance.SendNotification("ui_VIEW_HALL_UPDATE_INFO", null);
            AppFacade.Instance.SendNotification("ui_bag_view_currency", null);
        });
    }

    private void SendUseMonthCard(ItemUseReq req) {
        NetHelper.Instance.Send<ItemMonthCardsRes>(enServerType.Hall, "itemUse", req, (ItemMonthCardsRes res) => {
            // A false result means the card was not applied. The handler shows the notice and
            // skips every update below.
            if (!res.result) {
                TipsNoticeView.getInstance.ShowTips("月卡生效中");
                return;
            }
            string content = string.Format(StringUtil.GetI18nText("text_item_use_success"), ItemUtil.GetName(req.id));
            TipsNoticeView.getInstance.ShowTips(content);
            UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
            userProxy.SendMeImportantInfo();
            UserResResult userInfo = userProxy.UserInfo;
            // The end time is computed on the client, not read from the response: current UTC time
            // plus 30 * 24 * 3600 = 2,592,000 seconds, which is 30 days.
            userInfo.monthCardEndDateline = TimeUtil.GetUtcTime() + 30 * 24 * 3600;
            AppFacade.Instance.SendNotification("ui_VIEW_HALL_UPDATE_INFO", null);
            AppFacade.Instance.SendNotification("ui_bag_view_currency", null);
        });
    }
    private void SendUseNormalItem(ItemUseReq req)
    {
        NetHelper.Instance.Send<ItemUseRes>(enServerType.Hall, "itemUse", req, (ItemUseRes res) => {
            // When rewards come back, the item id and reward list are posted together as a
            // KeyValuePair in "ui_bag_view_result" for the bag view to show. Otherwise a plain
            // success tip is shown. In both cases the player info refresh and both update
            // notifications follow.
            if (res.result.reward.Count > 0)
            {
                KeyValuePair<string, List<RewardVo>> item = new KeyValuePair<string, List<RewardVo>>(req.id, res.result.reward);
                AppFacade.Instance.SendNotification("ui_bag_view_result",  item);
            }
            else
            {
                string content = string.Format(StringUtil.GetI18nText("text_item_use_success"), ItemUtil.GetName(req.id));
                TipsNoticeView.getInstance.ShowTips(content);
            }

            UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
            userProxy.SendMeImportantInfo();
            AppFacade.Instance.SendNotification("ui_VIEW_HALL_UPDATE_INFO", null);
            AppFacade.Instance.SendNotification("ui_bag_view_currency", null);
        });
    }

}
