/*
 * Popup that lists who played which cards, with the newest play at the bottom. Awake sends its
 * open command with itself to attach a FunctionHistoryMediator, then finds the scroll view and the
 * content root. Active asks the mediator for data, and the mediator either rebuilds the list with
 * InitLog or appends to it with OnPlayCards. CardsStatistics holds the statistics object the
 * mediator last loaded, so the mediator can tell whether a rebuild is needed. Each row comes from
 * PathUtil.GetGameUI, using one layout for the local seat and one with a name label for other
 * seats.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class FunctionHistoryView : UIView
{
    private CardsStatisticsMgr m_cardsStatisticMgr;
    private ScrollRect m_scrollRect;
    private Transform m_content;

    private Transform m_itemOther;
    private Transform m_itemMe;

    public FunctionHistoryView()
        : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = PathUtil.GetGameUIPath("UIFunctionHistory");
        AppFacade.Instance.RegisterCommand("command_func_history", typeof(FuncHistoryCommand));
        AppFacade.Instance.RegisterCommand("command_func_close_hostory", typeof(FuncHistoryCloseCommand));

    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        AppFacade.Instance.SendNotification("command_func_history", this);

        m_scrollRect = GoHelper.Get<ScrollRect>(transform, "left");
        m_content = GoHelper.Get<Transform>(transform, "content");
        m_itemMe = GoHelper.Get<Transform>(m_content, "item_I");
        m_itemOther = GoHelper.Get<Transform>(m_content, "item_other");
    }

    public override void Active()
    {
        base.Active();
        AppFacade.Instance.SendNotification("view_func_history_init");
    }

    public override void Refresh()
    {
        base.Refresh();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public CardsStatisticsMgr CardsStatistics
    {
        get { return m_cardsStatisticMgr; }
        set { m_cardsStatisticMgr = value; }
    }

    public void InitLog(List<PlayerCardsLog> logList)
    {
        // Every existing row is removed first, so a null list leaves the popup empty.
        GoHelper.ClearChild(m_content);
        if(logList==null)
        {
            return;
        }

        foreach(PlayerCardsLog log in logList)
        {
            AddLog(log);
        }
    }

    public void OnPlayCards(PlayerCardsLog log)
    {
        AddLog(log);
        // The scroll waits 0.2 s after the row is added. A vertical normalized position of 0 is
        // the bottom of a ScrollRect, which shows the latest play.
        var seq = DOTween.Sequence();
        seq.PrependInterval(0.2f);
        seq.OnComplete(() =>
        {
            m_scrollRect.verticalNormalizedPosition = 0.0f;
        });
    }

    private void AddLog(PlayerCardsLog log)
    {
        if (log == null || log.Player==null)
        {
            Debug.Log("log format Error, bug ##34");
            return;
        }
        Transform tran = null;
        // Rows for the local seat have no name label, and rows for other seats show UserInfo.name.
        if (log.Player.Site == enTableSite.Me)
        {
            tran = PathUtil.GetGameUI("item_log_me").transform;
        }
        else
        {
            tran = PathUtil.GetGameUI("item_log_other").transform;
            var txt_playername = GoHelper.Get<Text>(tran, "txt_playername");
            txt_playername.text = log.Player.UserInfo.name;
        }

        var log_pass = tran.Find("log_pass");
        var log_card = tran.Find("log_card");
        // A null or empty card list counts as a pass, so the pass marker shows instead of the card
        // strip.
        if (log.Cards == null || log.Cards.GetCards().Count == 0)
        {
            log_pass.gameObject.SetActive(true);
            log_card.gameObject.SetActive(false);
        }
        else
        {
            log_pass.gameObject.SetActive(false);
            log_card.gameObject.SetActive(true);
            //设置牌。
            Transform item_card = GoHelper.Get<Transform>(log_card, "item_card");
            // item_card is a template. It stays hidden, and one clone per card is added beside it
            // under the same parent.
            item_card.gameObject.SetActive(false);
            List<CardVo> cards = B2TableUtil.Sort(log.Cards);
            foreach(CardVo vo in cards)
            {
                Transform tran_card = GameObject.Instantiate<Transform>(item_card);
                Image img_shape = GoHelper.Get<Image>(tran_card, "img_shape");
                img_shape.sprite = PathUtil.GetPokerCard(CardViewUtil.GetSmallColorImgName(vo.Color));
                Image img_num = GoHelper.Get<Image>(tran_card, "img_num");
                img_num.sprite = PathUtil.GetPokerCard(CardViewUtil.GetImgNameByNum(vo.Num));
                // The number sprite is tinted by suit, while the suit shape uses its own small
                // sprite.
                img_num.color = CardViewUtil.GetColorValueByColor(vo.Color);
                tran_card.SetParent(item_card.parent);
                tran_card.gameObject.SetActive(true);
            }
        }

        // Each row is appended as the last child of the content, so the rows follow the order in
        // which AddLog is called.
        tran.SetParent(m_content);
        tran.gameObject.SetActive(true);
        // SetParent keeps the world transform by default, which can change localScale, so the
        // scale is reset to one afterwards.
        tran.localScale = Vector3.one;
    }
}
