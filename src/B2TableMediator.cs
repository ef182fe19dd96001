/*
 * Drives the B2 card table screen: it turns named table notifications into updates of the shared
 * table manager (m_tableMgr) and calls on B2TableView. A game runs through these steps. A
 * begin-game notification sends a join. Init or start then deals the hand; the deal callback sets
 * the state to Playing and works out the tip buttons. Each move request sets up turn timers. A
 * move is checked locally and sent, each played move is recorded, and the all-moved result plays
 * the win effect and then the round result. Three DOTween sequence fields hold the pending timers
 * (delayed first-turn display, automatic pass, clearing of pass markers) and are killed when newer
 * events supersede them. Announcements pass through a one-at-a-time rolling message queue. The
 * plain classes at the end carry the server message data these handlers read.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class B2TableMediator : Mediator, IMediator
{
    public new const string NAME = "B2TableMediator";
    /// <summary>
    /// Number of seconds after which the client passes for the local player when nothing is
    /// playable. It starts at 5 and is replaced by the room config value in the constructor when
    /// ConfigProxy is available.
    /// </summary>
    private int m_passTimeOut = 5;
    private B2TableManager m_tableMgr;
    /// <summary>
    /// Rolling announcement queue. PushNotiMsg adds to it and ShowNotiMsg reads from it, showing
    /// one entry at a time.
    /// </summary>
    private List<NotiMsgVo> m_rollMessage = new List<NotiMsgVo>();
    /// <summary>
    /// Delays the first-turn display by 4 seconds in OnReqMove. StopReqSequence kills it when a new
    /// request or a move arrives first.
    /// </summary>
    private Sequence m_reqSequence;
    /// <summary>
    /// Automatic pass timer for the local player's turn. SendMove kills it so that a manual move is
    /// not followed by a second, automatic pass.
    /// </summary>
    private Sequence m_passSequence;
    /// <summary>
    /// Clears the pass markers 1 second after play returns to the player whose cards still lead the
    /// table.
    /// </summary>
    private Sequence m_clearPassSequence;

    /// <summary>
    /// Reset to 0 by OnInitTable and by every SendMove call, and incremented for each local move
    /// request. It can only exceed 2 when three of the local player's turns arrive without a
    /// SendMove between them.
    /// </summary>
    private int m_myOperator;//记录轮到自己开始的操作次数
    private int m_myWinningStreak;//记录自家连胜纪录，用来防止一直不关闭自动开关的问题

    /// <summary>
    /// True while the view is scrolling a message. ShowNotiMsg checks it so that only one roll
    /// animation runs at a time.
    /// </summary>
    private bool m_talkMsgRunning;


    /// <summary>
    /// Takes the shared table manager from MgrHelper. If ConfigProxy cannot be retrieved, the
    /// default pass timeout stays.
    /// </summary>
    public B2TableMediator(B2TableView mainView) : base(NAME, mainView)
    {
        m_tableMgr = MgrHelper.TabelMgr;

        ConfigProxy configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        if (null != configProxy)
        {
            m_passTimeOut = configProxy.Cfg.Game.room.pass_timeout;
        }
        Debug.LogFormat("Room Config: pass timeOut = {0}", m_passTimeOut);
    }

    /// <summary>
    /// Typed access to the view component passed to the base constructor. The cast throws if that
    /// component is not a B2TableView.
    /// </summary>
    private B2TableView View
    {
        get { return (B2TableView)ViewComponent; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    /// <summary>
    /// The names are compared as exact, case-sensitive strings, so each one must match a case label
    /// in HandleNotification character for character.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("view_b2_begin_game");
        list.Add("VIEW_B2_BEGIN_GAME_INIT_TABLE");
        list.Add("view_b2_table_req_move");
        list.Add("view_b2_table_send_move_req");
        list.Add("view_b2_table_send_move_res");
        list.Add("view_b2_table_all_move");
        list.Add("view_b2_table_tips_cards");
        list.Add("view_b2_table_tips_straight_flus");
        list.Add("view_b2_table_tips_four_single");
        list.Add("view_b2_table_tips_gourd");
        list.Add("view_b2_table_tips_flush");
        list.Add("view_b2_table_tips_pair");
        list.Add("view_b2_table_tips_three");
        list.Add("socket_connect_disconnect");
        list.Add("view_b2_table_show_give_gift_ui");
        list.Add("view_b2_table_show_sticker_ui");
        list.Add("view_b2_table_show_activity_ui");
        list.Add("view_b2_table_on_click_player");
        list.Add("view_b2_table_send_gift_req");
        list.Add("view_b2_table_send_gift_res");
        list.Add("view_b2_table_sticker_use");
        list.Add("view_b2_table_sticker_noti_use");
        list.Add("view_b2_tbale_on_start");
        list.Add("view_b2_table_update_btn_play");
        list.Add("view_b2_table_on_click_card");
        list.Add("view_b2_table_on_click_cards_record");
        list.Add("view_b2_table_on_click_history");
        list.Add("view_func_auto_play_init");
        list.Add("VIEW_B2_TABLE_ANNOUNCEMEN");

        return list;
    }

    /// <summary>
    /// Sends each notification to its handler. Bodies read with "as" become null on a type
    /// mismatch, while the direct casts for the move request and the sticker id throw instead.
    /// Names with no case are ignored.
    /// </summary>
    public override void HandleNotification(INotification noti)
    {
        switch (noti.Name)
        {
            case "view_b2_begin_game":
                OnStartGame();
                break;
            case "VIEW_B2_BEGIN_GAME_INIT_TABLE":
                OnInitTable(noti.Body as StatusRespondStatus);
                break;
            case "view_b2_tbale_on_start":
                OnStart(noti.Body as StatusRespondStatus);
                break;
            case "view_b2_table_req_move":

                OnReqMove(noti.Body as RequestMoveRes);
                break;
            case "view_b2_table_send_move_req":
                // The body is unboxed, so it must be exactly this KeyValuePair type. A pass
                // carries a null card list.
                SendMove((KeyValuePair<enPlayOperationType, List<CardVo>>)noti.Body);
                break;
            case "view_b2_table_send_move_res":
                OnMoved(noti.Body as MovedViewData);
                break;
            case "view_b2_table_all_move":
                OnAllMove(noti.Body as AllMovedRes);
                break;
            case "view_b2_table_tips_cards":
                OnTipsCards();
                break;
            case "view_b2_table_tips_straight_flus":
                OnStraightFlush();
                break;
            case "view_b2_table_tips_four_single":
                OnFourSingle();
                break;
            case "view_b2_table_tips_gourd":
                OnGourd();
                break;
            case "view_b2_table_tips_flush":
                OnFlush();
                break;
            case "view_b2_table_tips_pair":
                OnPair();
                break;
            case "view_b2_table_tips_three":
                OnThree();
                break;
            case "socket_connect_disconnect":
                // The body is a boxed int, unboxed first and then converted to the enum.
                OnSocketDisconnect((enServerType)(int)noti.Body);
                break;
            case "view_b2_table_show_give_gift_ui":
                OnShowGiftView(noti.Body as TablePlayerInfo);
                break;
            case "view_b2_table_show_sticker_ui":
                OnShowStickerView();
                break;
            case "view_b2_table_show_activity_ui":
                OnShowActivityView();
                break;
            case "view_b2_table_send_gift_res":
                OnUseGit(noti.Body as GameNotiGiftRes);
                break;
            case "view_b2_table_on_click_player":
                // Clicking a player does nothing here.
                break;
            case "view_b2_table_sticker_use":
                OnUseSticker((int)(noti.Body));
                break;
            case "view_b2_table_sticker_noti_use":
                OnNotifyUseSticker(noti.Body as GameNotiStrickerVo);
                break;
            case "view_b2_table_update_btn_play":
                OnUpdateBtn_Play(noti.Body as List<CardVo>);
                break;
            case "view_b2_table_on_click_card":
                OnUpdateBtn_Play();
                break;
            case "view_b2_table_on_click_cards_record":
                OnClickCardsRecord();
                break;
            case "view_b2_table_on_click_history":
                OnClickHistory();
                break;
            case "view_func_auto_play_init":
                StartAutoPlay();
                break;
            case "VIEW_B2_TABLE_ANNOUNCEMEN":
                OnAnnouncement(noti.Body as AnnouncementMessage);
                break;
        }
    }
    /// <summary>
    /// Sets the state to Waiting before the join request. If the table proxy is missing, no join is
    /// sent.
    /// </summary>
    private void OnStartGame()
    {
        m_tableMgr.State = enTableState.Waiting;

        B2TableProxy tableProxy = AppFacade.Instance.RetrieveProxy(B2TableProxy.NAME) as B2TableProxy;
        if (null != tableProxy)
        {
            tableProxy.SendJoin();
        }
    }
    /// <summary>
    /// Rebuilds the whole table from a status snapshot, both on entering and on reconnecting. The
    /// manager's state, players and history are set first, so that later site lookups with
    /// m_tableMgr.Site and the view setup read current data.
    /// </summary>
    private void OnInitTable(StatusRespondStatus data)
    {
        //记录自动出牌信息
        m_myOperator = 0;
        m_myWinningStreak = 0;

        B2TableUtil.SoundIndex = 0;

        MgrHelper.SoundMgr.PlayEffect("108");
        Debug.LogFormat("StatusRespondStatus state {0}", data.state);
        // The server's state string is converted to enTableState by B2TableUtil.
        m_tableMgr.State = B2TableUtil.GetTabelState(data.state);
        m_tableMgr.InitPlayerInfo(data);

        m_tableMgr.StartGame();

        //重置界面设置
        SettingProxy settingProxy = AppFacade.Instance.RetrieveProxy(SettingProxy.NAME) as SettingProxy;
        // Copies the server-side high-level AI auto flag into the settings, and the view's AI
        // button then reflects it.
        settingProxy.IsHighLevelAI = data.me.highLevelAiAuto;

        this.View.InitTable();
        this.View.InitUserInfo(data.me.player, data.players);
        this.View.SetTableInfo(data.bet, data.play, data.totalPlay);
        this.View.SetFunctionBtn(enB2TableFunTab.enRecordCard, data.me.countCard);
        this.View.SetFunctionBtn(enB2TableFunTab.enHistoryRecord, data.me.historyRecord);
        this.View.SetFunctionBtn(enB2TableFunTab.enSetting, true);
        this.View.SetAIAutoPlay(settingProxy.IsHighLevelAI);

        //活动
        ActivityProxy activityProxy = AppFacade.Instance.RetrieveProxy(ActivityProxy.NAME) as ActivityProxy;
        List<DailyActivityVo> activityProxyList = activityProxy.GetActivityList();
        List<DailyActivityVo> gameActivityList = ActivityUtil.GetGameList(activityProxyList);
        // The activity button shows only when at least one activity in the list is a game
        // activity.
        this.View.SetGameActivityBtnActive(gameActivityList.Count > 0 ? true : false);

        //贴图
        StickerProxy stickerProxy = AppFacade.Instance.RetrieveProxy(StickerProxy.NAME) as StickerProxy;
        int stickerTypeId = stickerProxy.Sticker;
        // The sticker button is enabled only for a positive sticker type id; zero or negative
        // hides it.
        bool isActiveSticker = (stickerTypeId > 0) ? true : false;
        this.View.SetStickerBtnActive(isActiveSticker);

        m_tableMgr.InitHistory(data.history);
        // Only a snapshot taken mid-hand (RequestMove) re-deals the local hand here. It also
        // restores every other player's card count and whose turn it is. In other states, dealing
        // waits for the start notification.
        if (m_tableMgr.State == enTableState.RequestMove)
        {
            DoDeal(data.me.cards);

            foreach (var playerInfo in data.players)
            {
                enTableSite site = B2TableUtil.GetPlaySiteById(m_tableMgr.Site, playerInfo.player);
                this.View.SetPlayerHandCards(site, playerInfo.cardCount);
            }

            enTableSite playerSite = B2TableUtil.GetPlaySiteById(m_tableMgr.Site, data.stateData.player);

            // Only the local player's turn gets button states; for other seats the controller
            // stays null.
            GameBtnCtrl ctrl = null;
            if (playerSite == enTableSite.Me)
            {
                ctrl = GetBtnCtrl();
            }
            // The remaining turn time is the server timeout minus the current UTC time. For
            // example, a timeout of 1030 with the clock at 1018 leaves 12.
            this.View.SetGameInit(playerSite, data.stateData.timeout - TimeUtil.GetUtcTime(), ctrl, IsLastOneTips(playerSite));
        }
    }
    private void OnStart(StatusRespondStatus data)
    {
        // For the first hand (play == 1) the deal waits 1 second. The sequence is not stored, so
        // nothing can cancel it. Later hands deal at once.
        if (data.play == 1)
        {
            Sequence seq = DOTween.Sequence();
            seq.PrependInterval(1f);
            seq.OnComplete(() =>
            {
                DoDeal(data.me.cards);
            });
        }
        else
        {
            DoDeal(data.me.cards);
        }
    }

    /// <summary>
    /// Decides whether to warn that the next player holds a single card. It is true only on the
    /// local player's turn, when the Next seat has exactly one card, and when either the local
    /// player leads or the cards to beat are one single card. For example, if Next holds 1 card and
    /// the front play is a pair, the result is false.
    /// </summary>
    private bool IsLastOneTips(enTableSite site)
    {
        if (site != enTableSite.Me)
        {
            return false;
        }

        if (m_tableMgr.GetPlayer(enTableSite.Next).GetHandCardCount() != 1)
        {
            return false;
        }

        Player me = m_tableMgr.GetPlayer(enTableSite.Me);
        // A front player of null or of the local player means the local player is leading freely.
        if (me == m_tableMgr.FrontPlayer || m_tableMgr.FrontPlayer == null)
        {
            return true;
        }

        if (null != m_tableMgr.FrontCards && m_tableMgr.FrontCards.GetCards().Count == 1)
        {
            return true;
        }


        return false;
    }

    /// <summary>
    /// Starts a turn for the seat named by the server: it sets up the pass-marker clear, the button
    /// states, the automatic pass and the turn clock display.
    /// </summary>
    private void OnReqMove(RequestMoveRes data)
    {
        StopReqSequence();
        // Kill(true) completes the pending clear before killing it, so the earlier ClearPass
        // callback runs now instead of being lost.
        StopClearPassSequence();

        enTableSite site = B2TableUtil.GetPlaySiteById(m_tableMgr.Site, data.player);

        GameBtnCtrl ctrl = null;

        //上一个玩家
        bool nextPlayerOneCardsTips = IsLastOneTips(site);

        // The requested player also made the last play, meaning everyone else passed, so their
        // pass markers are cleared after a 1 second pause.
        if (m_tableMgr.GetPlayer(site) == m_tableMgr.FrontPlayer)
        {
            m_clearPassSequence = DOTween.Sequence();
            m_clearPassSequence.AppendInterval(1f);
            m_clearPassSequence.OnComplete(() =>
            {
                m_clearPassSequence = null;
                this.View.ClearPass(site);
            });
        }

        //延时出牌
        int timeClock = data.timeout;
        // For the local turn, the button states are computed once here. When nothing playable
        // exists, an automatic pass is scheduled after the smaller of the server timeout and
        // m_passTimeOut. For example, a timeout of 15 with m_passTimeOut 5 passes after 5 seconds.
        if (site == enTableSite.Me)
        {
            ctrl = GetBtnCtrl();

            m_myOperator++;

            if (!ctrl.play)
            {
                if (timeClock > m_passTimeOut)
                {
                    timeClock = m_passTimeOut;
                }
                m_passSequence = DOTween.Sequence();
                m_passSequence.AppendInterval(timeClock);
                m_passSequence.OnComplete(() =>
                {
                    m_passSequence = null;
                    KeyValuePair<enPlayOperationType, List<CardVo>> ctx = new KeyValuePair<enPlayOperationType, List<CardVo>>(enPlayOperationType.Pass, null);
                    SendMove(ctx);
                });
            }
        }

        // The end time given to the manager is an absolute UTC timestamp in seconds.
        int endTime = TimeUtil.GetUtcTime() + 1;//加一秒补偿
        // For the table's first hand, the display waits 4 seconds and the clock shown is shortened
        // by the same 4 seconds. For example, a timeout of 20 shows a 16-second clock. The end
        // time is pushed back 4 seconds to match.
        if (data.isFirst)
        {
            int offeset = 4;
            m_reqSequence = DOTween.Sequence();
            m_reqSequence.AppendInterval(offeset);
            m_reqSequence.OnComplete(() =>
            {
                // Returns early if the field was cleared before this callback ran.
                if (null == m_reqSequence)
                {
                    return;
                }

                m_reqSequence = null;
                this.View.SetGameInit(site, timeClock - offeset, ctrl, nextPlayerOneCardsTips);
            });
            endTime += 4;
        }
        else
        {
            this.View.SetGameInit(site, timeClock, ctrl, nextPlayerOneCardsTips);
        }

        m_tableMgr.OnReqMove(site, endTime);
    }

    /// <summary>
    /// Sends the local player's move: either a play checked against the current front cards, or a
    /// pass.
    /// </summary>
    private void SendMove(KeyValuePair<enPlayOperationType, List<CardVo>> kp)
    {
        // Any manual move cancels the pending automatic pass.
        if (m_passSequence != null)
        {
            m_passSequence.Kill();
            m_passSequence = null;
        }

        m_myOperator = 0;

        B2TableProxy tableProxy = AppFacade.Instance.RetrieveProxy(B2TableProxy.NAME) as B2TableProxy;

        if (kp.Key == enPlayOperationType.Play)
        {
            List<CardVo> playCards = kp.Value;
            if (tableProxy != null)
            {
                CardRuleResult result = CardRule.IsValidCards(m_tableMgr.GetPlayer(enTableSite.Me), playCards, m_tableMgr.FrontPlayer, m_tableMgr.FrontCards);
                // A play goes to the server only when CardRule accepts it. Otherwise the error
                // code is shown as a tip and the controls stay active so the player can choose
                // again.
                if (result.Valid == true)
                {
                    tableProxy.SendMove(kp.Key, new CardListVo(playCards));
                    this.View.SetActiveMeCtrl(false);
                }
                else
                {
                    TipsNoticeView.getInstance.ShowTips(result.ErrorCode);
                }
            }
        }
        else
        {
            // A pass needs no local check and sends a null card list.
            tableProxy.SendMove(kp.Key, null);
            this.View.SetActiveMeCtrl(false);
        }

    }

    /// <summary>
    /// Applies one player's move, whether a play or a pass, to the manager and the view, and ends
    /// that seat's turn display.
    /// </summary>
    private void OnMoved(MovedViewData data)
    {
        // A move makes any still-pending delayed first-turn display obsolete, so it is dropped.
        StopReqSequence();

        enTableSite site = B2TableUtil.GetPlaySiteById(m_tableMgr.Site, data.player);

        if (data.rule != enB2Rule.Pass)
        {
            //出牌
            m_tableMgr.PlayCards(site, data.cards, false);
            this.View.SetGamePlay(site, m_tableMgr.GetPlayer(site), data.cards);
        }
        else
        {
            //过牌
            m_tableMgr.PlayCards(site, null, false);
            this.View.Pass(site);
        }

        this.View.SetGameEnd(site);

        //前一手牌为自身
        if (site == enTableSite.Front)
        {
            InitRuleCtrl();
        }

        if (site == enTableSite.Me)
        {
            //判断是否自动开启自动调频
            if (m_myOperator > 2)
            {
                SettingProxy settingProxy = AppFacade.Instance.RetrieveProxy(SettingProxy.NAME) as SettingProxy;
                if (settingProxy.IsOpenAutoPlay == false)
                {
                    Sequence seq = DOTween.Sequence();
                    seq.PrependInterval(0.5f);
                    seq.OnComplete(() =>
                    {
                        UIView.ShowUI<FunctionAutoPlayView>();
                    });
                }
            }

        }
    }

    /// <summary>
    /// Ends a round. The state becomes AllMoveNext or AllEnd from nextGame, and the winner is the
    /// first player for whom B2TableUtil.IsWin is true.
    /// </summary>
    private void OnAllMove(AllMovedRes data)
    {
        m_tableMgr.State = (data.nextGame ? enTableState.AllMoveNext : enTableState.AllEnd);

        // Stays -1 when no player is marked as a winner, and that value is still passed to the
        // site lookup.
        int winnerId = -1;
        foreach (var server_player in data.players)
        {
            if (B2TableUtil.IsWin(server_player))
            {
                winnerId = server_player.player;
                break;
            }
        }

        enTableSite winSite = B2TableUtil.GetPlaySiteById(m_tableMgr.Site, winnerId);

        float pauseTime = 0.8f;
        float effectTime = 1.8f;
        this.View.SetSelectCardView(false);
        this.View.ShowWinEffect(winSite, pauseTime, effectTime);
        // Waits for the pause plus the effect, 0.8 + 1.8 = 2.6 seconds, before clearing the cards
        // and opening the round result with its sound.
        Sequence seq = DOTween.Sequence();
        seq.PrependInterval(pauseTime + effectTime);
        seq.OnComplete(() =>
        {
            this.View.ClearTableCards();
            UIView.ShowUI<RoundResultView>(data);
            MgrHelper.SoundMgr.PlayEffect("113");
        });
   }

    /// <summary>
    /// Builds the enabled state of each tip button. For each rule it asks B2AIUtil for candidate
    /// card sets against the front play, and a rule is enabled when at least one set exists.
    /// </summary>
    private void InitRuleCtrl()
    {
        enB2Rule[] ruleList = { enB2Rule.Pair, enB2Rule.Three, enB2Rule.Straight, enB2Rule.Gourd, enB2Rule.FourWithSingle, enB2Rule.StraightFlush };
        // Dictionary.Add throws on a repeated key, so each rule may appear only once in ruleList.
        Dictionary<enB2Rule, bool> dic = new Dictionary<enB2Rule, bool>();
        Player me = m_tableMgr.GetPlayer(enTableSite.Me);

        for (int i = 0; i < ruleList.Length; i++)
        {
            enB2Rule index = ruleList[i];
            // Three is always reported as unavailable, without any search.
            if (index == enB2Rule.Three)
            {
                dic.Add(index, false);
                continue;
            }

            List<CardListVo> cards = B2AIUtil.GetAllTipsCardSuit(index, me, me.HandCard, m_tableMgr.FrontPlayer, m_tableMgr.FrontCards);
            bool valid = cards != null && cards.Count > 0;
            dic.Add(index, valid);
        }
        this.View.SetActiveTipsCtrl(dic);
    }

    /// <summary>
    /// Asks the manager for the next suggested play. When there is none, the view performs a pass
    /// click instead.
    /// </summary>
    private void OnTipsCards()
    {
        CardListVo card = m_tableMgr.OnClickCardsTips();
        if (card == null)
        {
            this.View.OnClick_Pass();
        }
        else
        {
            this.View.OnClickCards(card);
        }
    }

    //更新出牌按钮
    private void OnUpdateBtn_Play()
    {
        List<CardVo> cardList = this.View.GetSelectCards();
        OnUpdateBtn_Play(cardList);
    }

    /// <summary>
    /// An empty or null selection disables the play button. Otherwise it uses the same CardRule
    /// check as SendMove, so an enabled button matches what SendMove will accept.
    /// </summary>
    private void OnUpdateBtn_Play(List<CardVo> cardList)
    {
        if (null == cardList || cardList.Count == 0)
        {
            this.View.UpdateBtn_Play(false);
            return;
        }

        //出牌规则
        CardRuleResult result = CardRule.IsValidCards(m_tableMgr.GetPlayer(enTableSite.Me), cardList, m_tableMgr.FrontPlayer, m_tableMgr.FrontCards);
        bool valid = result.Valid;
        this.View.UpdateBtn_Play(valid);
    }


    /// <summary>
    /// Selects the manager's suggestion for one rule. A null suggestion is only logged.
    /// </summary>
    private void OnClickCard(enB2Rule rule)
    {
        CardListVo card = m_tableMgr.OnClickCardsTips(rule);
        if (card == null)
        {
            Debug.Log("Card Button Error");
        }
        else
        {
            this.View.OnClickCards(card);
        }
    }

    private void OnStraightFlush()
    {
        OnClickCard(enB2Rule.StraightFlush);
    }

    private void OnFourSingle()
    {
        OnClickCard(enB2Rule.FourWithSingle);
    }

    private void OnGourd()
    {
        OnClickCard(enB2Rule.Gourd);
    }

    private void OnFlush()
    {
        OnClickCard(enB2Rule.Straight);
    }

    private void OnPair()
    {
        OnClickCard(enB2Rule.Pair);
    }

    private void OnThree()
    {
    }

    /// <summary>
    /// Asks AIUtil whether the local hand holds anything that can be played against the current
    /// front cards.
    /// </summary>
    private bool HasCardsSuit()
    {
        Player me = m_tableMgr.GetPlayer(enTableSite.Me);
        return AIUtil.HasCardsSuit(me, me.HandCard, m_tableMgr.FrontPlayer, m_tableMgr.FrontCards);
    }

    /// <summary>
    /// Passing is refused while the local player leads: either there is no front play, or the front
    /// play is the local player's own.
    /// </summary>
    private bool CanPass()
    {
        if (m_tableMgr.FrontPlayer == null)
        {
            return false;
        }

        if (m_tableMgr.FrontPlayer.Site == enTableSite.Me)
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// Builds a one-time snapshot of the play and pass button states from the current table state.
    /// </summary>
    private GameBtnCtrl GetBtnCtrl()
    {
        return new GameBtnCtrl
        {
            play = HasCardsSuit(),
            pass = CanPass()
        };
    }

    /// <summary>
    /// After the final round (AllEnd) a disconnect is ignored. Otherwise a message box is shown
    /// whose button restarts the game.
    /// </summary>
    private void OnSocketDisconnect(enServerType serverType)
    {
        if(m_tableMgr.State == enTableState.AllEnd)
        {
            return;
        }

        UIHelper.ShowMsgBoxWithMiddleBtn("網絡異常,連接已斷開", () =>
        {
            MgrHelper.GameMgr.RestartGame();
        });
    }

    private void OnShowStickerView()
    {
        UIView.ShowUI<ShowStickerView>();
    }

    private void OnShowActivityView()
    {
        UIView.ShowUI<DailyActivityMiniView>();
    }

    private void OnShowGiftView(TablePlayerInfo playerInfo)
    {
        UIView.ShowUI<ShowGiftView>(playerInfo);
    }

    /// <summary>
    /// Looks up the gift's icon and animation in NativeCache by gift id, and animates the gift from
    /// the sender's seat to the receiver's.
    /// </summary>
    private void OnUseGit(GameNotiGiftRes data)
    {
        string iconUrl = Singleton<NativeCache>.Instance.GetGiftIcon(data.giftId);
        string animUrl = Singleton<NativeCache>.Instance.GetGiftAnimation(data.giftId);
        enTableSite site = B2TableUtil.GetPlaySiteById(m_tableMgr.Site, data.toPlayer);
        enTableSite fromSite = B2TableUtil.GetPlaySiteById(m_tableMgr.Site, data.fromPlayer);
        this.View.ShowGiftAnimation(iconUrl, animUrl, fromSite, site);

        //送礼物 更新发礼物时间
        if (fromSite == enTableSite.Me)
        {
            B2TableProxy tableProxy = AppFacade.Instance.RetrieveProxy(B2TableProxy.NAME) as B2TableProxy;
            tableProxy.LastUseGiftTime = TimeUtil.GetUtcTime();
        }
    }

    /// <summary>
    /// Sends the sticker and plays the local animation right away. OnNotifyUseSticker skips the
    /// local player, so the animation is not shown twice.
    /// </summary>
    private void OnUseSticker(int typeId)
    {
        B2TableProxy tableProxy = AppFacade.Instance.RetrieveProxy(B2TableProxy.NAME) as B2TableProxy;
        tableProxy.SendSticker(typeId);

        StickerProxy stickerProxy = AppFacade.Instance.RetrieveProxy(StickerProxy.NAME) as StickerProxy;
        int stickerId = stickerProxy.Sticker;
        StickerInfoVo stickerInfo = stickerProxy.GetSticker(stickerId);
        // If the sticker cannot be found, the request has already been sent, but no animation
        // plays and the last-use time is not updated.
        if (null == stickerInfo)
        {
            Debug.LogFormat("Sticker Error, Invalid id = {0}", stickerId);
            return;
        }

        int level = stickerInfo.level;
        string anim = StickerUtil.GetGameAnimation(stickerId, typeId, level);
        this.View.ShowStickerAnimation(anim, enTableSite.Me);

        //发贴图 更新贴图时间
        tableProxy.LastUseStickerTime = TimeUtil.GetUtcTime();
    }

    /// <summary>
    /// Plays a sticker animation broadcast for another player. Null data and the local player's own
    /// broadcast are ignored.
    /// </summary>
    private void OnNotifyUseSticker(GameNotiStrickerVo vo)
    {
        if (null == vo)
        {
            return;
        }

        enTableSite site = B2TableUtil.GetPlaySiteById(m_tableMgr.Site, vo.player);
        if (site == enTableSite.Me)
        {
            return;
        }

        string anim = StickerUtil.GetGameAnimation(vo.stickerId, vo.type, vo.stickerLevel);
        this.View.ShowStickerAnimation(anim, site);
    }

    /// <summary>
    /// Converts the server cards, sorts them with CardRule.SortOrder and starts the deal animation.
    /// The view receives the state as it is before the callback sets it to Playing.
    /// </summary>
    private void DoDeal(List<MsgCard> cards)
    {
        this.View.SetWaitingAcitive(false);
        Debug.Log("------- 发牌！");
        List<CardVo> cardList = B2TableProxy.Msg2Card(cards);
        cardList.Sort(CardRule.SortOrder);
        // The callback runs after the animation: it opens auto play if that setting is on, marks
        // the table Playing and computes the tip buttons.
        this.View.DoDeal(m_tableMgr.State, cardList, () =>
        {
            SettingProxy settingProxy = AppFacade.Instance.RetrieveProxy(SettingProxy.NAME) as SettingProxy;
            if (settingProxy.IsOpenAutoPlay)
            {
                UIView.ShowUI<FunctionAutoPlayView>();
            }

            m_tableMgr.State = enTableState.Playing;
            Debug.Log("------- 发牌结束！");
            InitRuleCtrl();
        });

    }

    /// <summary>
    /// When no FunctionRecordMediator is registered, the record view is opened; otherwise the
    /// existing mediator handles the click.
    /// </summary>
    private void OnClickCardsRecord()
    {
        FunctionRecordMediator recordMediator = AppFacade.Instance.RetrieveMediator("FunctionRecordMediator") as FunctionRecordMediator;
        if (recordMediator == null)
        {
            UIView.ShowUI<FunctionRecordView>();
            return;
        }

        recordMediator.OnClickRecordBtn();
    }

    /// <summary>
    /// Works the same way for the history view and FunctionHistoryMediator.
    /// </summary>
    private void OnClickHistory()
    {
        FunctionHistoryMediator historyMediator = AppFacade.Instance.RetrieveMediator("FunctionHistoryMediator") as FunctionHistoryMediator;
        if (historyMediator == null)
        {
            UIView.ShowUI<FunctionHistoryView>();
            return;
        }

        historyMediator.OnClickRecordBtn();
    }

    private void HideFuncRecord()
    {
        FunctionRecordMediator recordMediator = AppFacade.Instance.RetrieveMediator("FunctionRecordMediator") as FunctionRecordMediator;
        if (recordMediator != null)
        {
            recordMediator.Hide();
        }
    }

    private void HideFuncHistory()
    {
        FunctionHistoryMediator historyMediator = AppFacade.Instance.RetrieveMediator("FunctionHistoryMediator") as FunctionHistoryMediator;
        if (historyMediator != null)
        {
            historyMediator.Hide();
        }
    }


    /// <summary>
    /// Resets the selected cards and refreshes the hand card area when auto play starts.
    /// </summary>
    private void StartAutoPlay()
    {
        this.View.OnClickReset();
        this.View.NotifyHandCardsRect();
    }

    /// <summary>
    /// 系统公告
    /// </summary>
    /// <param name="msg"></param>
    private void OnAnnouncement(AnnouncementMessage msg)
    {
        // Picks the English text when the language is English and the zh_TW text otherwise, with
        // an empty sender name.
        NotiMsgVo data = new NotiMsgVo();
        data.type = NotiMsgType.Sys;
        if (SettingUtil.GetLangulage() == enLangulage.English)
        {
            data.message = msg.en_US;
            data.name = "";
        }
        else
        {
            data.message = msg.zh_TW;
            data.name = "";
        }

        // The same message object is queued three times, so it rolls three times in a row.
        for (int i = 0; i < 3; i++)
        {
            PushNotiMsg(data);
        }
    }

    /// <summary>
    /// Queues a message and starts the roll if none is running.
    /// </summary>
    private void PushNotiMsg(NotiMsgVo msg)
    {
        m_rollMessage.Add(msg);
        if (!m_talkMsgRunning)
        {
            ShowNotiMsg();
        }
    }

    /// <summary>
    /// Shows the head of the queue. It is removed only while more than one entry is queued, so the
    /// last entry stays in the list. The completion callback calls this method again while the list
    /// is non-empty, which means the last entry keeps rolling until a newer message is pushed. With
    /// three copies: the first and second are removed after showing, and the third is replayed.
    /// </summary>
    private void ShowNotiMsg()
    {
        if (m_rollMessage.Count > 0 && !m_talkMsgRunning)
        {
            m_talkMsgRunning = true;

            NotiMsgVo msg = m_rollMessage[0];
            if (m_rollMessage.Count > 1)
            {
                m_rollMessage.RemoveAt(0);
            }

            this.View.RollMessage(msg, () =>
            {
                m_talkMsgRunning = false;
                if (m_rollMessage.Count > 0)
                {
                    ShowNotiMsg();
                }
            });
        }
    }

    #region seq
    /// <summary>
    /// Kill without completion skips OnComplete, so the delayed SetGameInit never runs.
    /// </summary>
    private void StopReqSequence()
    {
        if (null != m_reqSequence)
        {
            m_reqSequence.Kill();
            m_reqSequence = null;
        }
    }

    /// <summary>
    /// Kill(true) completes the sequence first, so its pending ClearPass runs before the field is
    /// cleared.
    /// </summary>
    private void StopClearPassSequence()
    {
        if (null != m_clearPassSequence)
        {
            m_clearPassSequence.Kill(true);
            m_clearPassSequence = null;
        }
    }
    #endregion
}

/// <summary>
/// One seat as sent in status snapshots. OnInitTable maps player to a seat and shows cardCount as
/// that seat's hand size.
/// </summary>
public class TablePlayerInfo
{
    public int player { get; set; }//玩家id
    public int cardCount { get; set; } //手牌数量
    public BriefUserInfoVo profile { get; set; } //玩家资料
}

/// <summary>
/// A card in server form. B2TableProxy.Msg2Card converts these lists into CardVo before dealing.
/// </summary>
public class MsgCard
{
    public int suit { get; set; } //花色
    public int rank { get; set; } //数值
}

/// <summary>
/// A played card group from the server, with its type as a string.
/// </summary>
public class MsgCardSuit
{
    public string type { get; set; }
    public List<MsgCard> cards { get; set; }
}

/// <summary>
/// The local player's part of a snapshot. countCard and historyRecord set the function buttons,
/// highLevelAiAuto is copied into SettingProxy, and cards are dealt on reconnect.
/// </summary>
public class MyTableInfo
{
    public int player { get; set; } //自己id
    public bool doubleExp { get; set; } //双倍经验加成
    public bool countCard { get; set; } //记牌器
    public bool historyRecord { get; set; } //查看历史记录
    public bool highLevelAiAuto { get; set; } //高级AI自动开关
    public int highLevelAiTips { get; set; } //高级AI提示开关, 0：关, 1：初级, 2：中级, 3：高级
    public List<MsgCard> cards { get; set; } //手牌数据
}

/// <summary>
/// One history entry, passed to the manager's InitHistory.
/// </summary>
public class PlayerCardSuit
{
    public int player { get; set; } //打牌的玩家 Id
    public MsgCardSuit meld { get; set; } //牌型
}

/// <summary>
/// Whose turn a snapshot is in. OnInitTable subtracts the current UTC time from timeout to get the
/// clock it displays.
/// </summary>
public class StateDataVo
{
    public int player { get; set; } //出牌玩家 id
    public bool isFirst { get; set; } //true表示桌子第1手牌
    public PlayerCardSuit lastMeld { get; set; } //出牌玩家刚出的牌，若为空，则为第一手
    public int timeout { get; set; } //出牌玩家剩余操作时间
}

/// <summary>
/// 状态响应 StatusRespondStatus（断线重连、进入游戏时发送）
/// </summary>

public class StatusRespondStatus
{
    public List<TablePlayerInfo> players { get; set; } //其他玩家状态
    /// <summary>
    /// Converted to enTableState by B2TableUtil.GetTabelState; RequestMove triggers the reconnect
    /// re-deal.
    /// </summary>
    public string state { get; set; } //当前游戏状态，wait：等待游戏开始， playing：游戏中
    public StateDataVo stateData { get; set; }//当前游戏状态描述
    public int totalPlay { get; set; } //总手数
    /// <summary>
    /// OnStart delays the deal by 1 second when this is 1.
    /// </summary>
    public int play { get; set; } //当前是第几手牌
    public int bet { get; set; } //初始化底注
    public int exp { get; set; } //初始化经验
    public int zone { get; set; } //初始化底注
    public List<PlayerCardSuit> history { get; set; } //当前已出牌的玩法及历史战绩
    public MyTableInfo me { get; set; } //自己的状态
}

/// <summary>
/// response:结果：body | 牌桌状态：StatusRespondStatus //第一个人进来时【单个人返回】
/// request:body | JoinGameReq
/// response:body | 牌桌状态变更为 waiting //其它人进来时【所有人都返回】
/// 牌桌发生变更时返回：body | 最新牌桌状态  【全部人返回】
/// </summary>
public class JoinRes
{
    /// <summary>
    /// The table status carried by a join response.
    /// </summary>
    public StatusRespondStatus result { get; set; } //返回游戏信息
}


/// <summary>
/// player 出牌的玩家 Id
/// isFirst true 表示是当前牌桌的第一手牌
/// lastMeld 出牌玩家刚出的牌
/// timeout 服务器给出的操作时限，如果超过时限没收到数据则表示玩家过牌
/// </summary>
public class RequestMoveRes
{
    public int player { get; set; } //出牌玩家 id
    public bool isFirst { get; set; } //true 表示此桌第一手牌
    public PlayerCardSuit lastMeld { get; set; } //出牌玩家刚出的牌，若为空，则表示第一手
    /// <summary>
    /// OnReqMove uses this directly as a number of seconds, for both the automatic pass delay and
    /// the displayed clock.
    /// </summary>
    public int timeout { get; set; } //自动过牌时间戳
}

/// <summary>
/// KeyValuePair<enPlayOperationType, List<CardVo>>
///noti:
///body | MoveReq
///状态 1 playing
///不处理
///当前请求客户端出牌 GameCuePlayRes【所有人都返回】  不一定发给做牌的人
///response:body |GameCuePlayRes
///sendMove
///请求客户端通知服务器玩家的出牌结果
///request:body |PlayReq
///状态 1 playing
///出牌作出滤合法验证
///通知所有客户端出牌结果 GamePlayedMoveRes
///response:body | GamePlayedMoveRes
/// </summary>
public class MoveRes
{

}

/// <summary>
/// GamePlayedMoveRes
/// CardSuit 表示此玩家出牌的牌型
/// </summary>
public class MovedRes
{
    public int player { get; set; } //出牌玩家 id
    public MsgCardSuit meld { get; set; } //牌形（type 表示类型，cards 表示玩家出的牌）
}

/// <summary>
/// A move already converted for the view. When rule is Pass, OnMoved ignores cards and records a
/// pass.
/// </summary>
public class MovedViewData
{
    public int player { get; set; } //出牌玩家 id
    public enB2Rule rule { get; set; } //牌类名称
    public CardListVo cards { get; set; } //玩家出的牌
}

/// <summary>
/// GameResultRes
/// </summary>
public class AllMoveResult
{
    public int cardLeft { get; set; } //剩余手牌个数
    public int cardLeftCount10Multiplier { get; set; } //剩余手牌个数10倍数
    public int cardLeftCount13Multiplier { get; set; } //剩余手牌个数13倍数
    public int cardLeftRank2Multiplier { get; set; } //剩余手牌2倍数
    public int totalMultiplier { get; set; } //总倍数
    public int coin { get; set; } //本局赢牌:赢牌数量，负数：输牌数量（数字乘以倍数就是结果）
    public int exp { get; set; } //本局经验值
    /// <summary>
    /// B2TableUtil.IsWin decides the winner that OnAllMove shows.
    /// </summary>
    public string result { get; set; } //本局输赢结果，win: 胜利者， lose：失败者
}

public class AllMovePlayer
{
    public int player { get; set; } //玩家 id
    public List<MsgCard> cards { get; set; } //玩家最后剩下手上的牌
    public AllMoveResult result { get; set; } //本局的统计结果
    public int accumulateCoin { get; set; } //本局赢牌:赢牌数量，负数：输牌数量（数字乘以倍数就是结果）
    public int accumulateExp { get; set; } //总经验值
    public List<string> stamp { get; set; } //特殊牌名称
    public BriefUserInfoVo profile { get; set; }//玩家信息
}
/// <summary>
/// GameResultRes
/// </summary>
public class AllMovedRes
{
    /// <summary>
    /// OnAllMove takes the first player here that counts as a winner.
    /// </summary>
    public List<AllMovePlayer> players { get; set; } //每个玩家本局的统计结果
    /// <summary>
    /// Chooses between the AllMoveNext and AllEnd table states.
    /// </summary>
    public bool nextGame { get; set; } //是否进行下一局
    public int nextGameStartDateline { get; set; } //下一句开始时间戳
}

/// <summary>
/// noti:
/// body | GameNotiStrickerVo
/// 状态 1 playing
/// 处理
/// GameStickerReq
/// sendSticker
/// request:body | GameStickerReq
/// 状态 1 playing
/// 贴图验证
/// 广播客户端显示玩家发出的贴图 GameNotiStrickerVo【所有人都返回】
/// response:body | GameNotiStrickerVo
/// </summary>
public class GameStickerReq
{
    /// <summary>
    /// The value OnUseSticker passes to SendSticker.
    /// </summary>
    public int type { get; set; } //	贴图类型（表情 id）
}

/// <summary>
/// GameStickerReq
/// </summary>
public class GameStickerRes
{

}


/// <summary>
///GameNotiStrickerRes
/// </summary>
public class GameNotiStrickerVo
{
    /// <summary>
    /// Compared with the local seat so that the sender's own broadcast is skipped. stickerId, type
    /// and stickerLevel together select the animation.
    /// </summary>
    public int player { get; set; } //玩家 id
    public int stickerId { get; set; } //贴图 id（2位表示 [品质 + 类型]）
    public int stickerLevel { get; set; } //贴图等级
    public int type { get; set; } //贴图类型（表情 id）
}
