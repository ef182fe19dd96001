/*
 * Drives the local player's seat at the card table. InitView looks up the child UI objects by name
 * and wires the buttons, DoDeal builds one hand-card view per dealt card, and DoPlayCards moves
 * played cards from the hand into the play area. The clock, the control panel and the hint buttons
 * are switched on and off per turn. Button clicks never change game state here; they send named
 * notifications through AppFacade, and other code calls back into public methods such as
 * DoPlayCards, OnClickCards and UpdateBtn_Play. m_handCardsView is the shared list that selection,
 * reset, search and removal all walk.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;


public class MeGameView : MonoBehaviour {

    GameObject m_ctrlGo;        //玩牌组件
    Button m_passBtn;           //pass
    Button m_resetBtn;          //reset
    Button m_TipsBtn;           //tips
    Button m_playBtn;           //play

    /// <summary>
    /// Panel shown and hidden together with the play controls in SetActiveCtrl. Each of the six
    /// transforms below has a child "btn_fun" button that RegisterListener wires to a hint
    /// notification.
    /// </summary>
    GameObject m_tipsCtrlGo;    //提示组件
    Transform m_straightFlush;  //同花顺
    Transform m_fourOfaKind;    //四张带一织
    Transform m_fullHouse;      //葫芦
    Transform m_Straight;       //顺子
    Transform m_three;          //三张
    Transform m_pair;           //对子

    /// <summary>
    /// Parent under which DoDeal places card objects and the transform that NotifyHandCardsRect
    /// broadcasts; it stays null until InitView runs.
    /// </summary>
    public Transform GetHandCardsContent()
    {
        return m_handCardsList;    
    }

    /// <summary>
    /// Resets the seat for a new deal. It removes hand and played cards, hides the controls, shows
    /// the first-play hint, sets all six hint entries off and hides the last-one warning.
    /// </summary>
    public void InitStartView()
    {
        //clear
        GoHelper.ClearChild(m_handCardsList);
        // The child objects and this list are cleared together; a stale list would let
        // GetSelectCards or FindCardViewByCardVo still match views from the previous hand.
        m_handCardsView.Clear();
        // SetActiveCtrl(false) with no btnCtrl also hides the no-card overlay and the last-one
        // warning.
        ClearPlayCards();
        SetActiveCtrl(false);

        //1st
        SetActive1stPalyTips(true);
        SetActiveTipsCtrl(false);
        SetLastOneTipsActive(false);
    }

    public void ClearPlayCards()
    {
        GoHelper.ClearChild(m_playCardsList);
    }

    /// <summary>
    /// Starts this seat's turn: the old play area is cleared, the countdown restarts with timeout,
    /// and btnCtrl decides which control buttons are enabled.
    /// </summary>
    public void SetGameInit(enTableSite site,
        int timeout,
        GameBtnCtrl btnCtrl,
        bool nextPlayerOneCardsTips)
    {
        ClearPlayCards();
        B2TableUtil.StartClock(m_clockGo, m_clockImg, m_timerUtil, timeout, true);
        SetActiveCtrl(true, btnCtrl, nextPlayerOneCardsTips);
    }

    public void ShowWinEffect(enTableSite site, float delay, float durtion)
    {
        B2TableUtil.ShowWin(m_playCardsList, delay, durtion);
    }

    /// <summary>
    /// Stops the countdown, hides the clock and shows the pass effect in this seat's play area.
    /// </summary>
    public void Pass() {
        EndClock();
        m_clockGo.SetActive(false);
        B2TableUtil.DoPass(m_playCardsList);
    }

    public void EndClock()
    {
        B2TableUtil.EndClock(m_clockGo, m_timerUtil);
    }

    /// <summary>
    /// The order matters: the clock stops and the selection is reset first. Each played card is
    /// then removed from the hand list and its object, the played cards are built in the play area,
    /// and the changed hand transform is broadcast again.
    /// </summary>
    public void DoPlayCards(CardListVo cards, Dictionary<string, Transform> cardSuit)
    {
        EndClock();
        OnClick_Reset();

        foreach (var item in cards.GetCards())
        {
            RemoveMeHandCardItem(item);
        }

        B2TableUtil.CreatePlayCardsItem(m_playCardsList, cards, cardSuit);

        NotifyHandCardsRect();
    }

    public void NotifyHandCardsRect()
    {
        //通知提示
        AppFacade.Instance.SendNotification("view_func_hands_cards_transform", m_handCardsList);
    }

    /// <summary>
    /// Applies a hint. The current selection is cleared, then OnClick is called on the view of each
    /// hinted card, as a tap would; hinted cards not found in the hand are skipped. The hinted list
    /// is then sent so the play button can be updated.
    /// </summary>
    public void OnClickCards(CardListVo tipsCards)
    {
        OnClick_Reset();
        foreach (var item in tipsCards.GetCards())
        {
            var view = FindCardViewByCardVo(item);
            if (view != null)
            {
                view.OnClick();
            }
        }
        AppFacade.Instance.SendNotification("view_b2_table_update_btn_play", tipsCards.GetCards());
    }

    /// <summary>
    /// Sets each hint entry from its rule's bool; entries whose rule is absent from dict keep their
    /// state. For example, {Pair: true, Straight: false} changes only m_pair and m_Straight. Gourd
    /// maps to m_fullHouse, whose object is "item_gourd".
    /// </summary>
    public void SetActiveTipsCtrl(Dictionary<enB2Rule, bool> dict)
    {
        foreach (var kv in dict)
        {
            switch (kv.Key)
            {
                case enB2Rule.Pair:
                    B2TableUtil.SetActiveTipsCtrlBtnState(kv.Value, m_pair);
                    break;
                case enB2Rule.Three:
                    B2TableUtil.SetActiveTipsCtrlBtnState(kv.Value, m_three);
                    break;
                case enB2Rule.Gourd:
                    B2TableUtil.SetActiveTipsCtrlBtnState(kv.Value, m_fullHouse);
                    break;
                case enB2Rule.Straight:
                    B2TableUtil.SetActiveTipsCtrlBtnState(kv.Value, m_Straight);
                    break;
                case enB2Rule.FourWithSingle:
                    B2TableUtil.SetActiveTipsCtrlBtnState(kv.Value, m_fourOfaKind);
                    break;
                case enB2Rule.StraightFlush:
                    B2TableUtil.SetActiveTipsCtrlBtnState(kv.Value, m_straightFlush);
                    break;  
            }
        }
    }

    //清桌干净本局， 等待是有用
    public void ClearTableCards()
    {
        // Unlike InitStartView, this leaves the controls, hint entries and tips as they are.
        GoHelper.ClearChild(m_handCardsList);
        m_handCardsView.Clear();
        ClearPlayCards();
    }

    /// <summary>
    /// Views of the cards now in hand, in deal order: DoDeal adds to it, RemoveMeHandCardItem
    /// removes from it, and DealEnd hands it to CardSelectView.
    /// </summary>
    List<HandCardItemView> m_handCardsView = new List<HandCardItemView>();
    #region 手牌/发牌component

    Transform m_handCardsList;  //手牌位置
    Transform m_playCardsList;  //出牌位置
    GameObject m_clockGo;       //倒计时
    Text m_clockNum;            //倒计时时间
    Image m_clockImg;           //倒计时图片
    GameObject m_aiHelpGo;      //ai可以帮助你出牌
    Image m_passTips;           //pass特效
    GameObject m_resultGo;      //结算
    TimerUtil m_timerUtil;      //倒计时util
    GameObject m_1stPalyTips;   //1次游戏时发牌提示
    Transform m_noCardSuitTips; //cards会不符合出牌牌型时，提示没有你想出的牌
    Transform m_lastOneTips;         //下家报警(only1张剩余时)

    /// <summary>
    /// Must run once before the other methods, because every field is filled here. RegisterListener
    /// runs at the end, so a second call would add each click listener again.
    /// </summary>
    public void InitView()
    {
        m_handCardsList = GoHelper.Get<Transform>(transform, "hand_cards");
        m_playCardsList = GoHelper.Get<Transform>(transform, "play_me");
        m_tipsCtrlGo = GoHelper.GetGo(transform, "go_play_tips");
        m_ctrlGo = GoHelper.GetGo(transform, "go_play_ctrl");
        m_1stPalyTips = GoHelper.GetGo(transform, "img_bg_hint");
        m_lastOneTips = GoHelper.Get<Transform>(transform, "img_bg_last_one");

        //控制
        m_passBtn = GoHelper.Get<Button>(transform, "btn_pass");
        m_resetBtn = GoHelper.Get<Button>(transform, "btn_reset");
        m_TipsBtn = GoHelper.Get<Button>(transform, "btn_hint");
        m_playBtn = GoHelper.Get<Button>(transform, "btn_play");

        //提示
        m_straightFlush = GoHelper.Get<Transform>(transform, "item_straight_flush");
        m_fourOfaKind = GoHelper.Get<Transform>(transform, "item_four_single");
        m_fullHouse = GoHelper.Get<Transform>(transform, "item_gourd");
        m_Straight = GoHelper.Get<Transform>(transform, "item_flush");
        m_three = GoHelper.Get<Transform>(transform, "item_three");
        m_pair = GoHelper.Get<Transform>(transform, "item_pair");

        //倒计时
        m_clockGo = GoHelper.GetGo(transform, "game_clock");
        if (m_clockGo != null)
        {
            m_clockImg = GoHelper.Get<Image>(m_clockGo.transform, "fill_count");
            m_clockNum = GoHelper.Get<Text>(m_clockGo.transform, "txt_num");
            if (m_clockNum != null)
            {
                // TimerUtil lives on the number text's object. SetBegin(10) sets a starting value,
                // while each turn's timeout is passed later to B2TableUtil.StartClock.
                m_timerUtil = m_clockNum.gameObject.AddComponent<TimerUtil>();
                m_timerUtil.SetBegin(10);
            }

            // The clock stays hidden until a turn starts.
            m_clockGo.SetActive(false);
        }

        //辅助提示
        m_aiHelpGo = GoHelper.GetGo(transform, "img_bg_ai");
        if (m_aiHelpGo != null)
        {
            m_aiHelpGo.SetActive(false);
        }

        m_passTips = GoHelper.Get<Image>(transform, "img_tips");
        if (m_passTips != null)
        {
            m_passTips.gameObject.SetActive(false);
        }

        m_noCardSuitTips = GoHelper.Get<Transform>(transform, "no_card_suit_tips");
        if (m_noCardSuitTips != null)
        {
            m_noCardSuitTips.gameObject.SetActive(false);
        }

        RegisterListener();
    }

    //发牌动画
    public void DoDeal(CardVo vo)
    {
        // Each card object is named from its card, so RemoveMeHandCardItem can later find it by
        // the same name. SetParent with one argument keeps world scale, so localScale is reset to
        // one afterwards.
        GameObject go = PathUtil.GetGameUI("item_poker_card");
        go.transform.SetParent(m_handCardsList);
        go.transform.localScale = Vector3.one;
        go.name = CardViewUtil.GetCardName(vo);

        HandCardItemView cardView = go.AddComponent<HandCardItemView>();
        cardView.CardVo = vo;
        cardView.InitData();
        m_handCardsView.Add(cardView);
    }

    /// <summary>
    /// Called after the last DoDeal. The full view list goes to the selection view, which is then
    /// activated, and every card's Dealing flag is cleared.
    /// </summary>
    public void DealEnd(CardSelectView view)
    {
        SetActive1stPalyTips(false);
        view.InitHandCardsView(m_handCardsView);
        view.IsActive = true;
        foreach (var item in m_handCardsView)
        {
            item.Dealing = false;
        }
    }

    /// <summary>
    /// Drops the views whose card compares equal to card. The hand object is then found by the name
    /// DoDeal gave it and cleared through GoHelper.Clear.
    /// </summary>
    void RemoveMeHandCardItem(CardVo card)
    {
        for (int i = 0; i < m_handCardsView.Count; i++)
        {
            if ((int)m_handCardsView[i].CardVo.Compare(card) == 0)
            {
                m_handCardsView.Remove(m_handCardsView[i]);
            }
        }

        var trans = GoHelper.Get<Transform>(m_handCardsList, CardViewUtil.GetCardName(card));
        GoHelper.Clear(trans);
    }

    /// <summary>
    /// Linear search returning the first view whose card compares equal to vo, or null when none is
    /// in the hand.
    /// </summary>
    HandCardItemView FindCardViewByCardVo( CardVo vo)
    {
        foreach (var item in m_handCardsView)
        {
            if ((int)vo.Compare(item.CardVo) == 0)
            {
                return item;
            }
        }
        return null;
    }

    //没有出牌规则内牌，提示一下
    void NoCardSuitEffect(bool active)
    {
        if (m_noCardSuitTips != null)
        {
            m_noCardSuitTips.gameObject.SetActive(active);
            if (active)
            {
                m_noCardSuitTips.position = m_handCardsList.position;
                var noCardExample = m_noCardSuitTips.GetComponent<RectTransform>();
                var handCardExample = m_handCardsList.GetComponent<RectTransform>();
                noCardExample.sizeDelta = handCardExample.sizeDelta;

                OnClick_Reset();
            }
        }
    }

    //1次游戏时的提示
    void SetActive1stPalyTips(bool active)
    {
        if (m_1stPalyTips != null)
        {
            m_1stPalyTips.SetActive(active);
        }
    }

    //1张时，对方玩家提示你注意
    void SetLastOneTipsActive(bool bActive)
    {
        if (m_lastOneTips != null)
        {
            m_lastOneTips.gameObject.SetActive(bActive);
        }
    }


    void RegisterListener()
    {
        if(m_passBtn != null)
        {
            m_passBtn.onClick.AddListener(this.OnClick_Pass);
        }

        if (m_resetBtn != null)
        {
            m_resetBtn.onClick.AddListener(this.OnClick_Reset);
        }

        if (m_TipsBtn != null)
        {
            m_TipsBtn.onClick.AddListener(this.OnClick_Tips);
        }

        if (m_playBtn != null)
        {
            m_playBtn.onClick.AddListener(this.OnClick_Play);
        }

        if (m_straightFlush != null)
        {
            var btn = GoHelper.Get<Button>(m_straightFlush, "btn_fun");
            btn.onClick.AddListener(this.OnClick_StraightFlush);
        }

        if (m_fourOfaKind != null)
        {
            var btn = GoHelper.Get<Button>(m_fourOfaKind, "btn_fun");
            btn.onClick.AddListener(this.OnClick_FourSingle);
        }

        if (m_fullHouse != null)
        {
            var btn = GoHelper.Get<Button>(m_fullHouse, "btn_fun");
            btn.onClick.AddListener(this.OnClick_Gourd);
        }

        if (m_Straight != null)
        {
            var btn = GoHelper.Get<Button>(m_Straight, "btn_fun");
            btn.onClick.AddListener(this.OnClick_Straight);
        }

        if (m_three != null)
        {
            var btn = GoHelper.Get<Button>(m_three, "btn_fun");
            btn.onClick.AddListener(this.OnClick_Three);
        }

        if (m_pair != null)
        {
            var btn = GoHelper.Get<Button>(m_pair, "btn_fun");
            btn.onClick.AddListener(this.OnClick_Pair);
        }

        // The control panel starts hidden; SetActiveCtrl(true, ...) brings it in.
        m_ctrlGo.gameObject.SetActive(false);
    }

    /// <summary>
    /// PASS
    /// </summary>
    public void OnClick_Pass()
    {
        // The selection is cleared before the Pass request, which carries an empty card list.
        // Hiding the controls with a null btnCtrl also hides the no-card overlay and the last-one
        // warning.
        OnClick_Reset();
        AppFacade.Instance.SendNotification("view_b2_table_send_move_req",
            new KeyValuePair<enPlayOperationType, List<CardVo>>(enPlayOperationType.Pass, new List<CardVo>()));
        SetActiveCtrl(false, null);
    }

    public void OnClick_Reset()
    {
        // Only selected views are reset. The null payload then reports that no cards are selected.
        foreach (var item in m_handCardsView)
        {
            if (item.Select)
            {
                item.Reset();
            }
        }
        AppFacade.Instance.SendNotification("view_b2_table_update_btn_play", null);
    }

    /// <summary>
    /// HINT TIPS
    /// </summary>
    void OnClick_Tips()
    {
       AppFacade.Instance.SendNotification("view_b2_table_tips_cards");
    }

    /// <summary>
    /// Play
    /// </summary>
    void OnClick_Play()
    {
        // The request carries the selected cards in hand order. The controls stay up and the
        // selection is kept until DoPlayCards or another reset clears it.
        List<CardVo> selectlist = GetSelectCards();
        AppFacade.Instance.SendNotification("view_b2_table_send_move_req",
            new KeyValuePair<enPlayOperationType, List<CardVo>>(enPlayOperationType.Play, selectlist));
    }

    public void UpdateBtn_Play(bool active)
    {
        // Only the enabled state changes; whether the button is visible is decided by
        // SetActiveCtrl.
        m_playBtn.interactable = active;
    }

    public List<CardVo> GetSelectCards()
    {
        // Returns an empty list, never null, when nothing is selected.
        List<CardVo> selectlist = new List<CardVo>();
        foreach (var view in m_handCardsView)
        {
            if (view.Select)
            {
                selectlist.Add(view.CardVo);
            }
        }
        return selectlist;
    }

     /// <summary>
     /// Each hint-entry handler below sends only the notification for its hand type, with no card
     /// data.
     /// </summary>
     void OnClick_StraightFlush()
    {
        AppFacade.Instance.SendNotification("view_b2_table_tips_straight_flus");
    }

     void OnClick_FourSingle()
    {
        AppFacade.Instance.SendNotification("view_b2_table_tips_four_single");
    }

     void OnClick_Gourd()
    {
        AppFacade.Instance.SendNotification("view_b2_table_tips_gourd");
    }

     void OnClick_Straight()
    {
        AppFacade.Instance.SendNotification("view_b2_table_tips_flush");
    }

     void OnClick_Pair()
    {
        AppFacade.Instance.SendNotification("view_b2_table_tips_pair");
    }

     void OnClick_Three()
    {
        AppFacade.Instance.SendNotification("view_b2_table_tips_three");
    }

     void SetActiveTipsCtrl(bool active)
     {
         // Gives all six hint entries the same state; InitStartView uses it to turn them all off.
         B2TableUtil.SetActiveTipsCtrlBtnState(active, m_pair);
         B2TableUtil.SetActiveTipsCtrlBtnState(active, m_three);
         B2TableUtil.SetActiveTipsCtrlBtnState(active, m_Straight);
         B2TableUtil.SetActiveTipsCtrlBtnState(active, m_fullHouse);
         B2TableUtil.SetActiveTipsCtrlBtnState(active, m_fourOfaKind);
         B2TableUtil.SetActiveTipsCtrlBtnState(active, m_straightFlush);
     }

    public void SetActiveCtrl(bool active, GameBtnCtrl btnCtrl = null, bool nextPlayerOneCardsTips = false)
    {
        //控制面板
        if (m_ctrlGo != null)
        {
            // The panel is activated only when turning on. Turning off never deactivates it here;
            // the "play_ctrl_out" animation is played instead, so without an Animator the panel
            // stays visible.
            if (!m_ctrlGo.activeSelf && active)
            {
                m_ctrlGo.SetActive(true);
            }
            if (m_ctrlGo.activeSelf)
            {
                var anim = m_ctrlGo.GetComponent<Animator>();
                if (anim)
                {
                    if (active)
                    {
                        anim.Play("play_ctrl_in");
                    }
                    else
                    {
                        anim.Play("play_ctrl_out");
                    }
                }
            }
        }

        if (m_tipsCtrlGo != null)
        {
            // The tips panel switches at once, with no animation.
            m_tipsCtrlGo.SetActive(active);
        }

        if (btnCtrl != null)
        {
            if (m_resetBtn != null)
            {
                // Reset is enabled only when playing is allowed, Tips is always enabled, and Pass
                // follows btnCtrl.pass.
                m_resetBtn.interactable = btnCtrl.play;
            }

            if (m_TipsBtn != null)
            {
                m_TipsBtn.interactable = true;
            }

            AppFacade.Instance.SendNotification("view_b2_table_on_click_card");

            if (m_passBtn != null)
            {
                m_passBtn.interactable = btnCtrl.pass;
            }
        }

        // With a null btnCtrl the no-card overlay is hidden. Otherwise, if the setting proxy
        // exists and auto play is off, the overlay is shown exactly when btnCtrl.play is false; if
        // the proxy is missing, the overlay is left as it was.
        if (btnCtrl == null)
        {
            NoCardSuitEffect(false);
        }
        else
        {
            var setPro = AppFacade.Instance.RetrieveProxy(SettingProxy.NAME) as SettingProxy;
            if (setPro != null && !setPro.IsOpenAutoPlay)
            {
                //注意动画曲线
                NoCardSuitEffect(!btnCtrl.play);
            }
        }

        // The last-one warning is left as it is only when playing is allowed and
        // nextPlayerOneCardsTips is set; in every other case it is hidden. Nothing here turns it
        // on.
        if (btnCtrl != null && btnCtrl.play && nextPlayerOneCardsTips)
        {
        }
        else
        {
            SetLastOneTipsActive(false);
        }
    }

    #endregion
}
