/*
 * Wraps the game server's table protocol as a PureMVC proxy. The constructor registers a handler
 * for each server push, and the public Send methods issue requests. Each handler deserializes the
 * JSON payload and forwards it as a view notification. The reply to SendJoin is cached in
 * StartData, which OnStart rebroadcasts and OnGift edits, so joining must finish before those
 * pushes arrive. Cards cross the wire as rank and suit integers under a meld type string, and the
 * static helpers convert them in both directions.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class B2TableProxy : Proxy
{
    /// <summary>
    /// Key under which PureMVC looks this proxy up; it is passed to the base constructor.
    /// </summary>
    public static string NAME = "B2TableProxy";


#region 成员属性

    public int LastUseStickerTime;

    public int LastUseGiftTime;

    /// <summary>
    /// Join reply kept for the table session. OnStart resends it unchanged, and OnGift lowers the
    /// coin and gift point totals of the players inside it.
    /// </summary>
    public StatusRespondStatus StartData { get; set; }
#endregion


#region 消息回调集合
    private static SocketCallBackOne<MoveRes> _call_MoveRes;
    private static Dictionary<string, int> _typeMap;
    private static SocketCallBackOne<GameStickerRes> _call_GameStickerRes;
    private static SocketCallBackOne<GameGiftRes> _call_GameGiftRes;

#endregion

    public B2TableProxy():base(NAME)
    {
        // Handlers are hooked up at construction, so pushes such as start_s are only routed once
        // an instance exists.
        RegisterMessage();
    }

    ~B2TableProxy()
    {
        
    }

    public void SendJoin()
    {
        NetHelper.Instance.Send<JoinRes>(enServerType.Game, "playerJoin", null, 
            res =>
            {
                // Stored before the notification, so views reacting to it and later pushes all
                // work on the same object.
                StartData = res.result;
                AppFacade.Instance.SendNotification("VIEW_B2_BEGIN_GAME_INIT_TABLE", res.result);
            });
    }

    /// <summary>
    /// 发起出牌请求
    /// </summary>
    /// <param name="type"></param>
    /// <param name="cards"></param>
    public void SendMove(enPlayOperationType type, CardListVo cards)
    {
        // The reply is ignored; the move reaches the views through the moved_s push handled by
        // OnMoved.
        NetHelper.Instance.Send<MoveRes>(enServerType.Game, "playerMove", Cards2PlayReq(type, cards),
            res => {});
    }
    
        /// <summary>
    /// 游戏开始
    /// </summary>
    /// <param name="msg"></param>
    private void OnStart(NetMsg msg)
    {
        // The push payload is not read. The view gets the table data cached from the join reply,
        // which is still null if no join reply has arrived.
        AppFacade.Instance.SendNotification("view_b2_tbale_on_start", StartData);
    }
    /// <summary>
    /// 请求出牌的回调
    /// </summary>
    /// <param name="msg"></param>
    private void OnRequestMove(NetMsg msg)
    {
        var data = JsonUtil.DeserializeJsonToObject<RequestMoveRes>(msg.res.payload);
        Debug.LogFormat("等待玩家{0}出牌", data.player);
        // 由于服务器是绝对时间，所以减去当前服务器时间
        data.timeout = data.timeout - msg.res.dateline;
        // The view receives remaining time rather than a deadline: a timeout of 1000 with a server
        // time of 985 becomes 15, in the server's units.
        AppFacade.Instance.SendNotification("view_b2_table_req_move", data);
    }
    
    /// <summary>
    /// 玩家出牌的回调
    /// </summary>
    /// <param name="msg"></param>
    private void OnMoved(NetMsg msg)
    {
        var moveRes= JsonUtil.DeserializeJsonToObject<MovedRes>(msg.res.payload);
        Debug.LogFormat("玩家{0}出牌", moveRes.player);
        var piOutCardNtf = new MovedViewData();
        piOutCardNtf.player = moveRes.player;
        // Maps the server meld string onto the local rule. The strings must match those written in
        // Cards2PlayReq. Unknown types are logged and shown as a pass, but their cards are still
        // converted below.
        switch (moveRes.meld.type)
        {
            case "pass":
                piOutCardNtf.rule = enB2Rule.Pass;
                break;
            case "single":
                piOutCardNtf.rule = enB2Rule.Single;
                break;
            case "pair":
                piOutCardNtf.rule = enB2Rule.Pair;
                break;
            case "straight":
                piOutCardNtf.rule = enB2Rule.Straight;
                break;
            case "full_house":
                piOutCardNtf.rule = enB2Rule.Gourd;
                break;
            case "four_of_a_kind":
                piOutCardNtf.rule = enB2Rule.FourWithSingle;
                break;
            case "straight_flush":
                piOutCardNtf.rule = enB2Rule.StraightFlush;
                break;
            default:
                Debug.LogFormat("Cards Error, Invalid meld type = {0}", moveRes.meld.type);
                piOutCardNtf.rule = enB2Rule.Pass;
                break;
        }
        var cards = Msg2Card(moveRes.meld.cards);
        piOutCardNtf.cards = new CardListVo(cards);

        AppFacade.Instance.SendNotification("view_b2_table_send_move_res", piOutCardNtf);
        
    }

    /// <summary>
    /// Forwards the payload as deserialized, with no local state change.
    /// </summary>
    private void OnAllMoved(NetMsg msg)
    {
        var piAllMoveResultNtf = JsonUtil.DeserializeJsonToObject<AllMovedRes>(msg.res.payload);
        AppFacade.Instance.SendNotification("view_b2_table_all_move", piAllMoveResultNtf);
    }

    /// <summary>
    /// 发送表情的消息
    /// </summary>
    /// <param name="typeId"></param>
    public void SendSticker(int typeId)
    {
        var req = new GameStickerReq();
        req.type = typeId;
        NetHelper.Instance.Send<GameStickerRes>(enServerType.Game, "playerSendSticker", req, res => {});
    }
    private void OnSticker(NetMsg msg)
    {
        var data = JsonUtil.DeserializeJsonToObject<GameNotiStrickerVo>(msg.res.payload);
        AppFacade.Instance.SendNotification("view_b2_table_sticker_noti_use", data);
    }
    
    /// <summary>
    /// 发送礼物的消息
    /// </summary>
    /// <param name="to"></param>
    /// <param name="id"></param>
    public void SendGift(int to, int id)
    {
        var req = new GameGiftReq();
        req.to = to;
        req.id = id;
        NetHelper.Instance.Send<GameGiftRes>(enServerType.Game, "playerSendGift", req, res => {});
    }
    private void OnGift(NetMsg msg)
    {
        var data = JsonUtil.DeserializeJsonToObject<GameNotiGiftRes>(msg.res.payload);
        AppFacade.Instance.SendNotification("view_b2_table_send_gift_res", data);
        // Relies on StartData from the join reply. Every entry whose player id equals the sender
        // is charged the reported coin and gift point amounts, after the view has already been
        // notified.
        foreach (var playerInfo in StartData.players)
        {
            if (playerInfo.player == data.fromPlayer)
            {
                playerInfo.profile.coin -= data.coin;
                playerInfo.profile.giftPoint -= data.giftPoint;
            }
        }
    }

	//请求高级教练提示
    public void SendUseHighLevelAITips()
    {
        NetHelper.Instance.Send(enServerType.Game, "c_use_highLevelAiTips", null);
    }
    private void OnUseHighLevelAITips(NetMsg msg)
    {
        Debug.Log(msg.res.payload);
    }
    
#region Helper
   
    /// <summary>
    /// Builds the move request. Any operation other than Play, and any cards that B2RuleUtil cannot
    /// classify, become a pass with an empty card list.
    /// </summary>
    public static MsgCardSuit Cards2PlayReq(enPlayOperationType t, CardListVo cards)
    {
        var cardSuit = new MsgCardSuit();
        if (t == enPlayOperationType.Play)
        {
            var cs = B2RuleUtil.GetCardSuit(cards);
            if (cs == null)
            {
                Debug.Log("error");
                cardSuit.type = "pass";
                cardSuit.cards = new List<MsgCard>();
                return cardSuit;
            }
            switch (cs.Rule)
            {
                case enB2Rule.Single:
                    cardSuit.type = "single";
                    break;
                case enB2Rule.Pair:
                    cardSuit.type = "pair";
                    break;
                case enB2Rule.Straight:
                    cardSuit.type = "straight";
                    break;
                case enB2Rule.Gourd:
                    cardSuit.type = "full_house";
                    break;
                case enB2Rule.FourWithSingle:
                    cardSuit.type = "four_of_a_kind";
                    break;
                case enB2Rule.StraightFlush:
                    cardSuit.type = "straight_flush";
                    break;
                // A rule with no wire name here, such as Pass, is sent as pass but still carries
                // the selected cards.
                default:
                    cardSuit.type = "pass";
                    break;
            }
            cardSuit.cards = Card2Msg(cards.GetCards());    
        }
        else
        {
            cardSuit.type = "pass";
            cardSuit.cards = new List<MsgCard>();
        }
        return cardSuit;
    }
    
    /// <summary>
    /// 从服务端协议转换到本地数据结构表示
    /// </summary>
    public static List<CardVo> Msg2Card(List<MsgCard> msgCards)
    {
        var cards = new List<CardVo>();
        foreach (var mc in msgCards)
        {
            // Plain casts with no range check: an integer outside enCardNum or enCardColor still
            // yields an enum value, so the server and local enums must share their numbering.
            var num = (enCardNum) mc.rank;
            var color = (enCardColor) mc.suit;
            cards.Add(new CardVo(num, color));
        }

        return cards;
    }
    
    /// <summary>
    /// Inverse of Msg2Card: it writes each card's enum values back as integers, so a card keeps the
    /// same rank and suit numbers on a round trip.
    /// </summary>
    public static List<MsgCard> Card2Msg(List<CardVo> cards)
    {
        var msgCards = new List<MsgCard>();
        foreach(var cardVo in cards)
        {
            var msg = new MsgCard();
            msg.rank = (int)cardVo.Num;
            msg.suit = (int)cardVo.Color;

            msgCards.Add(msg);
        }
        return msgCards;
    }

#endregion
    
    /// <summary>
    /// Binds each server push name to one handler; the handlers run only for the game server type.
    /// </summary>
    private void RegisterMessage()
    {
        NetHelper.Instance.Register(enServerType.Game, "start_s", OnStart);
        NetHelper.Instance.Register (enServerType.Game, "requestMove_s", OnRequestMove);
        NetHelper.Instance.Register(enServerType.Game, "moved_s", OnMoved);
        NetHelper.Instance.Register(enServerType.Game, "allMoved_s", OnAllMoved);
        NetHelper.Instance.Register(enServerType.Game, "sendSticker_s", OnSticker);
        NetHelper.Instance.Register(enServerType.Game, "sendGift_s", OnGift);
        NetHelper.Instance.Register(enServerType.Game, "s_use_highLevelAiTips", OnUseHighLevelAITips);
    }

    private void RemoveMessage()
    {
    }
}
