/*
 * Simulates the game server locally for a single-player table, with seat 1 as the human and the
 * other seats played by the AI. Client requests enter a receive queue through AddRecvQueue.
 * Update, which callers must drive each frame, sends one queued response to NetHelper as if it
 * came from the Game server, lets the current robot move, then handles one request. A playerJoin
 * request deals the hands and opens a round, playerMove plays the human's cards, and PlayCards
 * moves the turn on or ends the round with results and totals. State lives in a lazily created
 * singleton and carries over between rounds until InitSingleGame resets it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Incoming client request; its messageId comes back as replyMessageId on the direct answer.
/// </summary>
public class SingleGameRecvVo
{
    public string action { get; set; }

    public object payload { get; set; }

    public string messageId { get; set; }
}

/// <summary>
/// Outgoing message, which UpdateSend turns into a MsgRes.
/// </summary>
public class SingleGameSendVo
{
    public string action { get; set; }

    public object payload { get; set; }

    public string replyMessageId { get; set; }
}

public class SingleGame
{
    /// <summary>
    /// Created on first access through Instance.
    /// </summary>
    static SingleGame m_instance = null;
    List<SingleGameRecvVo> m_msgRecvQueue = new List<SingleGameRecvVo>();
    List<SingleGameSendVo> m_msgSendQueue = new List<SingleGameSendVo>();
    bool m_SingleGame = false;

    List<BriefUserInfoVo> m_players = new List<BriefUserInfoVo>();
    List<Player> m_plays = new List<Player>();
    /// <summary>
    /// Hands per seat, at index player number minus 1; cards are removed as they are played.
    /// </summary>
    List<List<CardVo>> m_cardList = new List<List<CardVo>>();
    bool m_playing = false;
    /// <summary>
    /// 1-based seat whose turn it is; -1 before the first deal.
    /// </summary>
    int m_curPlayer = -1;
    /// <summary>
    /// Seat that last played cards, which passes do not change; 0 or less means no cards have been
    /// played yet this round, so the next move is a free lead.
    /// </summary>
    int m_lastPlayer = -1;
    /// <summary>
    /// Cards of that last play, handed to the AI as the meld to beat.
    /// </summary>
    List<CardVo> m_lastCards = null;
    int m_curGameIndex = 1;
    int m_maxGameIndex = SelectConst.FullGameTimes;
    /// <summary>
    /// Running coin and experience totals per seat across rounds; only InitSingleGame resets them.
    /// </summary>
    int[] m_accCoin = new int[SelectConst.FullMan];
    int[] m_accExp = new int[SelectConst.FullMan];
    /// <summary>
    /// Time of the last play; robots wait until GetUtcTime is at least one past it.
    /// </summary>
    int m_RobotThinkTime = 0;
    int m_StartTime = 0;
    /// <summary>
    /// End time of the last round; UpdateRecv holds back incoming requests until m_GameStartCD has
    /// passed after it.
    /// </summary>
    int m_lastEndTime = 0;

    static Dictionary<string, int> rq = null;
    int m_GameStartCD = 8;                  // 游戏等待开始CD
    int m_ClockTime = 8;                   // 玩家出牌CD

    public static SingleGame Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SingleGame();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Resets the round counter and the totals and switches NetHelper to single-game mode; call it
    /// before queuing requests, since Update does nothing while the mode is off.
    /// </summary>
    public void InitSingleGame()
    {
        m_SingleGame = true;
        m_curGameIndex = 1;
        m_accCoin = new int[SelectConst.FullMan];
        m_accExp = new int[SelectConst.FullMan];
        NetHelper.Instance.SetModel(enGameModel.enSingleGame);
    }

    public void ExitSingleGame()
    {
        m_SingleGame = false;
        NetHelper.Instance.SetModel(enGameModel.enOnlineGame);
    }

    public bool IsSingleGame
    {
        get { return m_SingleGame; }
    }

    /// <summary>
    /// Each call moves at most one outgoing and one incoming message, so a burst such as the three
    /// messages from DealCards is delivered over three calls; sending first lets messages queued
    /// earlier leave before new requests are handled.
    /// </summary>
    public void Update()
    {
        if (!IsSingleGame)
            return;
        
        UpdateSend();
        UpdateRobot();
        UpdateRecv();
    }

    public void AddRecvQueue(string messageId, string action, object payload)
    {
        SingleGameRecvVo vo = new SingleGameRecvVo();
        vo.action = action;
        vo.payload = payload;
        vo.messageId = messageId;
        m_msgRecvQueue.Add(vo);
    }

    void AddSendQueue(string replyMessageId, string action, object payload)
    {
        SingleGameSendVo vo = new SingleGameSendVo();
        vo.action = action;
        vo.payload = payload;
        vo.replyMessageId = replyMessageId;
        m_msgSendQueue.Add(vo);
    }

    /// <summary>
    /// Only the oldest request is handled per call; unknown actions are dropped once dequeued.
    /// </summary>
    void UpdateRecv()
    {
        int time = TimeUtil.GetUtcTime();
        if (time < m_lastEndTime + m_GameStartCD)
            return;
        if (m_msgRecvQueue.Count == 0)
            return;

        SingleGameRecvVo msg = m_msgRecvQueue[0];
        m_msgRecvQueue.RemoveAt(0);

        switch(msg.action)
        {
            case "playerJoin":
                DealCards(msg);
                break;
            case "playerMove":
                OnPlayerPlayCards(msg.payload);
                break;
            case "playerSendGift":
                OnGift(msg.payload);
                break;
            default:
                break;
        }
    }

    void UpdateSend()
    {
        if (m_msgSendQueue.Count == 0)
            return;

        SingleGameSendVo msg = m_msgSendQueue[0];
        m_msgSendQueue.RemoveAt(0);

        MsgRes res = new MsgRes();
        res.action = msg.action;
        // The payload is serialized to JSON and wrapped so NetHelper sees it as a Game server
        // message; messageId is left empty, and only replyMessageId links it to a request.
        res.payload = JsonUtil.SerializeObject(msg.payload);
        res.dateline = TimeUtil.GetUtcTime();
        res.replyMessageId = msg.replyMessageId;
        res.messageId = string.Empty;

        NetHelper.Instance.OnCallBack(enServerType.Game, new NetMsg(res));
    }

    void UpdateRobot()
    {
        if (!m_playing)
            return;
        int now = TimeUtil.GetUtcTime();
        // Robots act no sooner than one time unit after the last play, and not before the round
        // start time set in DealCards.
        if (now < m_RobotThinkTime + 1 || now < m_StartTime)
            return;
        int index = m_curPlayer - 1;
        List<CardVo> cards = m_cardList[index];
        // Seat 1 is the local player, whose move arrives through a playerMove request instead.
        if(m_curPlayer == 1)
        {
            return;
        }
        else
        {
            CardListVo result = null;
            BriefUserInfoVo p = m_players[index];
            // With no previous play the AI has a free lead and gets no meld to beat; a null result
            // from the AI is played as a pass.
            Player mplayer = m_lastPlayer <= 0 ? null : m_plays[m_lastPlayer - 1];
            if(mplayer == null)
            {
                result = AIUtil.GetBestCardSuit(m_plays[index], cards, null, null, true);
            }
            else
            {
                result = AIUtil.GetBestCardSuit(m_plays[index], cards, mplayer, new CardListVo(m_lastCards), true);
            }
            PlayCards(m_curPlayer, result == null ? null : result.GetCards());
        }
    }

    void DealCards(SingleGameRecvVo msg)
    {
        m_playing = true;
        // Robots stay idle until 6 past the deal time.
        m_StartTime = TimeUtil.GetUtcTime() + 6;
        //发牌 - 构造每个人的13张牌
        CardRule.InitRule(new B2Rule());
        CardsShuffleMgr shuffer = new CardsShuffleMgr();
        m_players.Clear();
        m_cardList.Clear();
        m_plays.Clear();
        m_lastPlayer = -1;
        m_lastCards = null;

        // These arrays are indexed by seat for i < SelectConst.FullMan, so they need at least that
        // many entries.
        string[] names = new string[] { "me", "next", "opp", "prev" };
        enTableSite[] sites = new enTableSite[] { enTableSite.Me, enTableSite.Next, enTableSite.Face, enTableSite.Front };
        for (int i = 0; i < SelectConst.FullMan; i++)
        {
            BriefUserInfoVo vo = new BriefUserInfoVo();
            vo.avatar = 1;
            vo.name = names[i];
            vo.country = "HK";
            vo.gameStat = new GameStatVo();
            m_players.Add(vo);

            // Each seat gets 13 cards from one fresh shuffle.
            List<CardVo> cardList = shuffer.ToDeal(13);
            m_cardList.Add(cardList);

            Player play = new Player();
            play.Site = sites[i];
            m_plays.Add(play);
        }
        //发送牌
        JoinRes res = new JoinRes();        
        StatusRespondStatus status = new StatusRespondStatus();
        status.players = new List<TablePlayerInfo>();
        for (int i = 0; i < SelectConst.FullMan; i++ )
        {
            TablePlayerInfo info = new TablePlayerInfo();
            info.player = i + 1;
            info.cardCount = m_cardList[i].Count;
            info.profile = m_players[i];
            status.players.Add(info);                        
            // Only seat 1's cards are sent; the other seats report just their card count.
            if (i == 0)
            {
                MyTableInfo ti = new MyTableInfo();
                ti.player = i + 1;
                ti.cards = B2TableProxy.Card2Msg(m_cardList[i]);
                status.me = ti;
            }
        }                
        status.state = "wating";
        status.stateData = null;
        status.totalPlay = m_maxGameIndex;
        status.play = m_curGameIndex;
        status.bet = 15;
        status.zone = 3;
        status.history = new List<PlayerCardSuit>();
        res.result = status;
        AddSendQueue(msg.messageId, "playerJoin", res);
        AddSendQueue(string.Empty, "start_s", null);

        m_curPlayer = -1;
        // The seat holding B2RuleUtil.FirstCard leads. The inner break only ends the card scan,
        // and the outer check skips the remaining seats; e.g. if the card is in the third hand,
        // m_curPlayer becomes 3.
        for (int i = 0; i < SelectConst.FullMan; i++)
        {
            if (m_curPlayer > 0)
                break;
            List<CardVo> cardList = m_cardList[i];
            foreach (CardVo card in cardList)
            {
                CardVo r3 = B2RuleUtil.FirstCard;
                if (card.Num == r3.Num && card.Color == r3.Color)
                {
                    m_curPlayer = i + 1;
                    break;
                }
            }
        }
        AddRequestMove();
    }

    void AddRequestMove()
    {
        RequestMoveRes req = new RequestMoveRes();
        // A first move gets 4 extra on its timeout: with now = 1000 and m_ClockTime 8, the
        // deadline is 1012, and 1008 for later moves.
        req.isFirst = m_lastPlayer <= 0 ? true : false;
        req.player = m_curPlayer;
        int now = TimeUtil.GetUtcTime();
        now += m_lastPlayer <= 0 ? m_ClockTime + 4 : m_ClockTime;
        req.timeout = now;
        req.lastMeld = null;
        AddSendQueue(string.Empty, "requestMove_s", req);
    }

    void OnGift(object payload)
    {

    }

    void OnPlayerPlayCards(object payload)
    {
        // Requests that arrive out of turn are ignored.
        if (m_curPlayer != 1)
            return;
        MsgCardSuit req = payload as MsgCardSuit;
        // Treats the payload as a MsgCardSuit; the type pass becomes a null card list.
        if(req.type == "pass")
        {
            PlayCards(m_curPlayer, null);
        }
        else
        {
            PlayCards(m_curPlayer, B2TableProxy.Msg2Card(req.cards));
        }       
    }

    void PlayCards(int player, List<CardVo> cards)
    {
        int i = player - 1;
        List<CardVo> cardList = m_cardList[i];

        //发送的牌
        MovedRes movready = new MovedRes();
        movready.player = player;
        // A pass leaves m_lastPlayer and m_lastCards untouched, so the next seat still has to beat
        // the earlier play.
        if (cards == null)
        {
            movready.meld = B2TableProxy.Cards2PlayReq(enPlayOperationType.Pass, null);
        }
        else
        {
            m_lastPlayer = player;
            m_lastCards = cards;
            CardUtil.RemoveCards(cardList, cards);//出牌
            movready.meld = B2TableProxy.Cards2PlayReq(enPlayOperationType.Play, new CardListVo(cards));
        }
        AddSendQueue(string.Empty, "moved_s", movready);
        // An empty hand ends the round: the round counter advances, robots stop, and the end time
        // starts the wait before the next request is taken.
        if (cardList.Count == 0)
        {
            m_curGameIndex++;
            m_playing = false;
            m_lastEndTime = TimeUtil.GetUtcTime();
            Debug.Log("SingleGame : 牌局結算");
            SendAllMove(player);
        }
        else
        {
            // The turn passes to the next seat, wrapping from SelectConst.FullMan back to 1.
            m_curPlayer = m_curPlayer + 1 > SelectConst.FullMan ? 1 : m_curPlayer + 1;
            m_RobotThinkTime = TimeUtil.GetUtcTime();
            AddRequestMove();
        }        
    }

    void SendAllMove(int player)
    {
        AllMovedRes res = new AllMovedRes();
        // nextGame turns false once the counter passes the limit; e.g. with a limit of 3, the
        // round that moves the counter to 4 is the last.
        res.nextGame = m_curGameIndex > m_maxGameIndex ? false : true;
        res.nextGameStartDateline = TimeUtil.GetUtcTime();
        res.players = new List<AllMovePlayer>();
        for (int i = 0; i < SelectConst.FullMan; i++)
        {
            List<CardVo> cardLeftList = m_cardList[i];
            AllMovePlayer p = new AllMovePlayer();
            p.player = i + 1;
            bool win = player == p.player;
            p.cards = B2TableProxy.Card2Msg(m_cardList[i]);
            AllMoveResult result = new AllMoveResult();
            p.result = result;
            result.result = win ? "win" : "lose";
            result.cardLeft = win ? 0 : cardLeftList.Count;
            result.cardLeftCount10Multiplier = win ? 0 : 1;
            result.cardLeftCount13Multiplier = win ? 0 : 1;
            result.cardLeftRank2Multiplier = win ? 0 : 1;
            // Fixed scoring: the winner gets 200 coin and 100 exp, every other seat gets -20 coin
            // and 10 exp, and these are added to the running totals.
            result.coin = win ? 200 : -20;
            result.exp = win ? 100 : 10;
            result.totalMultiplier = win ? 0 : 1;
            m_accCoin[i] += result.coin;
            m_accExp[i] += result.exp;
            p.accumulateCoin = m_accCoin[i];
            p.accumulateExp = m_accExp[i];
            p.profile = m_players[i];
            p.stamp = new List<string>();
            res.players.Add(p);
        }
        AddSendQueue(string.Empty, "allMoved_s", res);
    }

    enTableSite GetTableSite(int player)
    {
        // Maps seats 1 to 4 to table sites; any other number gives None.
        if (player == 1)
            return enTableSite.Me;
        if (player == 2)
            return enTableSite.Next;
        if (player == 3)
            return enTableSite.Face;
        if (player == 4)
            return enTableSite.Front;
        return enTableSite.None;
    }
}
