/*
 * Card-record grid with one node for each of thirteen ranks, each holding four suit children that
 * are shown while that card is still counted as left. Awake sends the open command to attach the
 * mediator, clears the cached statistics, and builds the rank-to-node and suit-to-child-name
 * tables that every later lookup relies on. InitCard sets every suit child from a rank-keyed
 * dictionary of cards. PlayCard hides the child that matches each played card.
 */
using UnityEngine;
using System.Collections.Generic;

public class FunctionRecordView : UIView
{
    /// <summary>
    /// Filled in Awake. A card whose rank or suit is missing from these tables makes PlayCard throw
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<enCardNum,Transform> m_items = new Dictionary<enCardNum, Transform>();
    private Dictionary<enCardColor,string> m_color2item;
    private CardsStatisticsMgr m_cardsStatisticMgr;

    public FunctionRecordView()
        : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = PathUtil.GetGameUIPath("UIFunctionRecord");
        AppFacade.Instance.RegisterCommand("command_func_record", typeof(FuncRecordCommand));
        AppFacade.Instance.RegisterCommand("command_func_close_record", typeof(FuncRecordCloseCommand));

    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        AppFacade.Instance.SendNotification("command_func_record", this);
        //初始化纸牌
        m_cardsStatisticMgr = null;
        InitCardNumItem();
        InitColorItem();
    }

    public override void Active()
    {
        base.Active();
        AppFacade.Instance.SendNotification("view_func_record_init");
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

    public void InitCard(Dictionary<enCardNum, List<CardVo>> cards)
    {
        foreach (KeyValuePair<enCardNum, Transform> e in m_items)
        {
            enCardNum num = e.Key;
            List<CardVo> cardList = null;
            // Ranks absent from the dictionary, or a null dictionary, give a null list for that
            // rank.
            if(cards!=null && cards.ContainsKey(num))
            {
                cardList = cards[num];
            }
            InitItemCardColor(num,cardList);
        }
    }

    public void PlayCard(CardListVo cards)
    {
        List<CardVo> cardList = cards.GetCards();
        foreach(CardVo card in cardList)
        {
            PlayCard(card);
        }
    }

    private void InitItemCardColor(enCardNum cardNum,List<CardVo> cards)
    {
        Transform tran = m_items[cardNum];
        foreach (KeyValuePair<enCardColor, string> e in m_color2item)
        {
            enCardColor color = e.Key;
            string item_name = e.Value;
            bool bHas = CardUtil.HasColor(cards,color);
            Transform item = tran.Find(item_name);
            // SetActive is called only when the shown state actually changes.
            if (item.gameObject.activeSelf!=bHas)
            {
                item.gameObject.SetActive(bHas);
            }
        }
    }

    private void PlayCard(CardVo card)
    {
        // Hiding only goes one way; only InitCard turns a suit child back on. For example, playing
        // the hearts K hides the "hearts" child under item_K.
        Transform tran = m_items[card.Num];
        Transform item =  tran.Find(m_color2item[card.Color]);
        item.gameObject.SetActive(false);
    }

    private void InitColorItem()
    {
        m_color2item = new Dictionary<enCardColor, string>();
        m_color2item.Add(enCardColor.Spades, "spades");
        m_color2item.Add(enCardColor.Hearts, "hearts");
        m_color2item.Add(enCardColor.Diamonds, "diamonds");
        m_color2item.Add(enCardColor.Clubs, "clubs");
    }

    private void InitCardNumItem()
    {
        Dictionary<enCardNum, string> dic = new Dictionary<enCardNum, string>();
        dic.Add(enCardNum.en2, "item_2");
        dic.Add(enCardNum.enA, "item_A");
        dic.Add(enCardNum.enK, "item_K");
        dic.Add(enCardNum.enQ, "item_Q");
        dic.Add(enCardNum.enJ, "item_J");
        dic.Add(enCardNum.en10, "item_10");
        dic.Add(enCardNum.en9, "item_9");
        dic.Add(enCardNum.en8, "item_8");
        dic.Add(enCardNum.en7, "item_7");
        dic.Add(enCardNum.en6, "item_6");
        dic.Add(enCardNum.en5, "item_5");
        dic.Add(enCardNum.en4, "item_4");
        dic.Add(enCardNum.en3, "item_3");

        // The table is cleared first so that a second Awake doesn't throw on a duplicate key in
        // Dictionary.Add.
        m_items.Clear();
        foreach(KeyValuePair<enCardNum,string> e in dic)
        {
            enCardNum num = e.Key;
            string tran_name = e.Value;
            // Rank nodes are found by name under the popup root, and the result is stored as
            // returned.
            Transform tran = GoHelper.Get<Transform>(transform, tran_name);
            m_items.Add(num, tran);
        }
    }
}
