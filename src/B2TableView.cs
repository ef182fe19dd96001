/*
 * Drives the table screen of a four-seat card game: the local seat "Me" plus three opponents
 * "Next", "Face" and "Front". Awake finds the fixed scene widgets and registers the table command,
 * and Start sends that command with this view. After that, callers forward game events such as
 * dealing, playing, passing, clocks, gifts and stickers. Each event goes through a switch on
 * enTableSite to the matching per-seat view object. InitGameView rebuilds those four per-seat
 * views, and RemoveGameView tears them down. The card-shape templates, the dealing counter and the
 * per-seat mask transforms are shared state across these calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class B2TableView : MonoBehaviour
{
    /// <summary>
    /// Counts the cards dealt so far in the current deal. DoDeal resets it to zero, and each
    /// DoDealing step increments it before reading cards[m_index - 1].
    /// </summary>
    private int m_index = 0;

    /// <summary>
    /// Card-shape template transforms keyed by their scene object name, filled once by InitVew. The
    /// same dictionary is handed to every seat's DoPlayCards.
    /// </summary>
    private Dictionary<string, Transform> m_cardSuit = new Dictionary<string, Transform>();

    /// <summary>
    /// CardSelectView component added to the TableCamera object. Its IsActive flag is switched on
    /// and off as turns change.
    /// </summary>
    private CardSelectView m_selectCardView;
    private MeGameView m_meGameView;
    private PlayerGameView m_frontGameView;
    private PlayerGameView m_faceGameView;
    private PlayerGameView m_nextGameView;
    
    /// <summary>
    /// Seat anchor objects found under this transform. InitGameView parents each freshly created
    /// per-seat game UI under one of these.
    /// </summary>
    private GameObject m_meGo;
    private GameObject m_nextGo;
    private GameObject m_faceGo;
    private GameObject m_frontGo;

    /// <summary>
    /// Per-seat game UI instances created by InitGameView. They are non-null only between
    /// InitGameView and RemoveGameView.
    /// </summary>
    private GameObject m_meGameGo;
    private GameObject m_nextGameGo;
    private GameObject m_faceGameGo;
    private GameObject m_frontGameGo;

    private GameObject m_meResultsGo;
    private GameObject m_nextResultsGo;
    private GameObject m_faceResultsGo;
    private GameObject m_frontResultsGo;

    private GameObject m_giftGo;

    // 遮罩
    private Transform m_strickerMaskFace;
    /// <summary>
    /// Each mask transform has two roles. It is the parent searched for the seat's "place_player"
    /// node, and while it is active a sticker is playing on that seat.
    /// </summary>
    private Transform m_strickerMaskMe;
    private Transform m_strickerMaskFront;
    private Transform m_strickerMaskNext;

    // 功能按钮
    private Button m_countBtn;
    private Button m_recordBtn;

    /// <summary>
    /// Two robot buttons live under different containers. SetAIAutoPlay keeps exactly one container
    /// visible, and both buttons open the same auto-play UI.
    /// </summary>
    private Transform m_robotTransform;
    private Button m_robotBtn;

    private Transform m_highRobotTransform;
    private Button m_highRobotBtn;

    private Transform m_settingTransform;
    private Button m_settingBtn;

    private Button m_stickerBtn;

    private Transform m_activityTransform;
    private Button m_activityBtn;

    // Table Info
    private Image m_network;
    private Text m_progress;
    private Text m_bet;

    // Me
    private Text m_name;
    private Text m_level;
    private Image m_avatar;
    private Text m_coin;
    private Image m_title;

    // Waiting
    private Transform m_waiting;

    // 聊天信息
    private Transform m_talkMsgBg;

    /// <summary>
    /// Shows one chat line in the shared bubble for 3 seconds when notice.type is ChatType.mine,
    /// otherwise for 5 seconds. When the interval ends it clears the text, hides the bubble and
    /// invokes callback. If the bubble or its "txt_info" text is not found, no tween is started and
    /// callback is not invoked.
    /// </summary>
    public void RollMessage(NotiMsgVo notice, ChatCompleteCallback callback)
    {
        string msg = string.Empty;
        int msgTimer = 3;
        if (notice.type == ChatType.mine)
        {
            // The local player's chat colours only the name prefix; other players' messages are
            // wrapped entirely in a different colour tag.
            msg = string.Format("<color=#17c1f2>{0}：</color>{1}", notice.name, notice.message);
            msgTimer = 3;
        }
        else
        {
            msg = string.Format("<color=#F30000FF>{0}：{1}</color>", notice.name, notice.message);
            msgTimer = 5;
        }

        if (m_talkMsgBg != null) {
            m_talkMsgBg.gameObject.SetActive(true);

            var m_talkMsg = m_talkMsgBg.Get<Text>("txt_info");
            if (m_talkMsg != null)
            {
                m_talkMsg.text = msg;

                // The sequence holds only an interval, so OnComplete fires after exactly msgTimer
                // seconds.
                Sequence seq = DOTween.Sequence();
                seq.PrependInterval(msgTimer);
                seq.OnComplete(() => {
                    m_talkMsg.text = string.Empty;
                    m_talkMsgBg.gameObject.SetActive(false);
                    callback();
                });
            }
        }
    }

    /// <summary>
    /// Runs before Start. InitVew must populate every widget reference before the table command can
    /// touch this view. The command is registered here so that it exists by the time Start sends
    /// it.
    /// </summary>
    void Awake()
    {
        // 切换游戏状态
        MgrHelper.GameMgr.State = enGameMgrState.Game;

        InitVew();

        // 初始化牌桌信息
        AppFacade.Instance.RegisterCommand("command_b2_table", typeof(B2TableViewCommand));
    }

    void Start()
    {
        // Passes this view as the notification body to the command registered in Awake. The
        // begin-game notification is sent after it.
        AppFacade.Instance.SendNotification("command_b2_table", this);

        AppFacade.Instance.SendNotification("view_b2_begin_game");
    }

    /// <summary>
    /// Rebuilds the four per-seat game views through InitGameView, then starts the table background
    /// music looping.
    /// </summary>
    public void InitTable()
    {
        Debug.LogFormat("------- 初始化牌桌...");
        // 初始化游戏视图
        InitGameView();

        MgrHelper.SoundMgr.PlayBgMusic("11", true);
    }

    public void SetNetState()
    {

    }

    /// <summary>
    /// 获取玩家节点Transform
    /// </summary>
    public Transform GetPlayerNode(enTableSite site)
    {
        // A site outside the four handled values leaves node null, so the method returns null.
        Transform node = null;
        switch (site)
        {
            case enTableSite.Face:
                node = m_strickerMaskFace;
                break;
            case enTableSite.Me:
                node = m_strickerMaskMe;
                break;
            case enTableSite.Next:
                node = m_strickerMaskNext;
                break;
            case enTableSite.Front:
                node = m_strickerMaskFront;
                break;
        }

        if (node == null)
        {
            return null;
        }

        // Returns the "place_player" child of the seat's mask. ShowGiftAnimation and
        // ShowStickerAnimation use it as the start or end point of their effects.
        return node.Get<Transform>("place_player");
    }

    /// <summary>
    /// 设置底分，局数等信息
    /// </summary>
    public void SetTableInfo(int bet, int cur, int total)
    {
        // Each label is skipped when its text component was not found. For example, bet 100 with
        // cur 3 and total 10 shows "100" and "3/10".
        if (m_bet != null)
        {
            m_bet.text = string.Format("{0}", bet);
        }
        if (m_progress != null)
        {
            m_progress.text = string.Format("{0}/{1}", cur, total);
        }
    }

    // 初始化用户数据
    public void InitUserInfo(int meSite, List<TablePlayerInfo> players)
    {
        // Gets the player id seated at each relative position for the given local seat. Each
        // incoming player is then matched against those ids.
        var psInfo = B2TableUtil.GetPlayerSite(meSite);

        // Players whose id matches none of the four seats are ignored. The local player's data
        // goes to this view's own SetUserInfo rather than to m_meGameView.
        foreach (var item in players)
        {
            if (item.player == psInfo.face.id)
            {
                m_faceGameView.SetUserInfo(item);
            }
            else if (item.player == psInfo.front.id)
            {
                m_frontGameView.SetUserInfo(item);
            }
            else if (item.player == psInfo.me.id)
            {
                this.SetUserInfo(item);
            }
            else if (item.player == psInfo.next.id)
            {
                m_nextGameView.SetUserInfo(item);
            }
        }
    }

    /// <summary>
    /// Clears the played cards of the three seats other than curSite and leaves curSite's own cards
    /// on the table. For example, curSite Face clears Front, Next and Me.
    /// </summary>
    public void ClearPass(enTableSite curSite)
    {
        switch (curSite)
        {
            case enTableSite.Me:
                m_faceGameView.ClearPlayCards();
                m_nextGameView.ClearPlayCards();
                m_frontGameView.ClearPlayCards();
                break;
            case enTableSite.Face:
                m_frontGameView.ClearPlayCards();
                m_nextGameView.ClearPlayCards();
                m_meGameView.ClearPlayCards();
                break;
            case enTableSite.Front:
                m_faceGameView.ClearPlayCards();
                m_nextGameView.ClearPlayCards();
                m_meGameView.ClearPlayCards();
                break;
            case enTableSite.Next:
                m_faceGameView.ClearPlayCards();
                m_frontGameView.ClearPlayCards();
                m_meGameView.ClearPlayCards();
                break;
            default:
                Debug.Log("can not find the player site!");
                break;
        }
    }

    /// <summary>
    /// 开局初始化游戏
    /// </summary>
    public void SetGameInit(enTableSite site, int timeout, GameBtnCtrl btnCtrl, bool nextPlayerOneCardsTips)
    {
        // Starts the clock for the seat whose turn it is and ends the clocks of the other three
        // seats.
        switch (site)
        {
            case enTableSite.Me:

                // On the local turn, card selection follows btnCtrl.play. On an opponent's turn it
                // is set active.
                m_selectCardView.IsActive = btnCtrl.play;
                m_meGameView.SetGameInit(site, timeout, btnCtrl, nextPlayerOneCardsTips);
                
                // other player end close
                m_faceGameView.EndClock();
                m_nextGameView.EndClock();
                m_frontGameView.EndClock();
                break;
            case enTableSite.Face:

                m_selectCardView.IsActive = true;
                m_faceGameView.SetGameInit(timeout);
                
                // other player end close
                m_frontGameView.EndClock();
                m_nextGameView.EndClock();
                m_meGameView.EndClock();
                break;
            case enTableSite.Front:

                m_selectCardView.IsActive = true;
                m_frontGameView.SetGameInit(timeout);
                
                // other player end close
                m_faceGameView.EndClock();
                m_nextGameView.EndClock();
                m_meGameView.EndClock();
                break;
            case enTableSite.Next:

                m_selectCardView.IsActive = true;
                m_nextGameView.SetGameInit(timeout);
                
                // other player end close
                m_faceGameView.EndClock();
                m_frontGameView.EndClock();
                m_meGameView.EndClock();
                break;
            default:
                Debug.Log("can not find the player site!");
                break;
        }
    }

    /// <summary>
    /// 玩家出牌
    /// </summary>
    public void SetGamePlay(enTableSite site, Player player, CardListVo cards)
    {
        // Only the opponent views receive the Player argument. m_meGameView plays from the card
        // list alone, and every seat shares the m_cardSuit templates.
        switch (site)
        {
            case enTableSite.Face:
                m_faceGameView.DoPlayCards(player, cards, m_cardSuit);
                break;
            case enTableSite.Front:
                m_frontGameView.DoPlayCards(player, cards, m_cardSuit);
                break;
            case enTableSite.Me:
                m_meGameView.DoPlayCards(cards, m_cardSuit);
                break;
            case enTableSite.Next:
                m_nextGameView.DoPlayCards(player, cards, m_cardSuit);
                break;
        }
    }

    /// <summary>
    /// 玩家结束牌局
    /// </summary>
    /// <param name="site"></param>
    public void SetGameEnd(enTableSite site)
    {
        // Only the Me seat changes anything here: it turns off the local action controls.
        switch (site)
        {
            case enTableSite.Face:
                
                break;
            case enTableSite.Front:
                
                break;
            case enTableSite.Me:
                
                m_meGameView.SetActiveCtrl(false, null, false);
                break;
            case enTableSite.Next:
                
                break;
        }
    }

    public void InitPlayCards(enTableSite site)
    {
        Debug.Log("View InitPlayCards");
        switch (site)
        {
            case enTableSite.Face:

                break;
            case enTableSite.Front:

                break;
            case enTableSite.Me:

                break;
            case enTableSite.Next:

                break;
        }
    }


    /// <summary>
    /// 玩家过牌
    /// </summary>
    public void Pass(enTableSite site)
    {
        // Shows the pass state on the seat's view. The pass sound effect is played for any site
        // value, including ones the switch does not handle.
        switch (site)
        {
            case enTableSite.Face:
                m_faceGameView.Pass();
                break;
            case enTableSite.Front:
                m_frontGameView.Pass();
                break;
            case enTableSite.Me:
                m_meGameView.Pass();
                break;
            case enTableSite.Next:
                m_nextGameView.Pass();
                break;
        }

        MgrHelper.SoundMgr.PlayEffect("925");
    }

    /// <summary>
    /// 设置玩家手上牌数
    /// </summary>
    public void SetPlayerHandCards(enTableSite site, int num)
    {
        // The Me case updates nothing here, so only the three opponent seats' counts are changed.
        switch (site)
        {
            case enTableSite.Face:
                m_faceGameView.SetCardNum(num);
                break;
            case enTableSite.Front:
                m_frontGameView.SetCardNum(num);
                break;
            case enTableSite.Me:
                
                break;
            case enTableSite.Next:
                m_nextGameView.SetCardNum(num);
                break;
        }
    }

    /// <summary>
    /// 获取玩家选择的牌数据
    /// </summary>
    public List<CardVo> GetSelectCards()
    {
        // Uses Unity's object truth test, so a destroyed MeGameView also leads to the null return.
        if (m_meGameView)
        {
            return m_meGameView.GetSelectCards();
        }
        return null;
    }

    /// <summary>
    /// 设置提示按钮激活状态
    /// </summary>
    public void SetActiveTipsCtrl(Dictionary<enB2Rule, bool> dict)
    {
        m_meGameView.SetActiveTipsCtrl(dict);
    }

    /// <summary>
    /// Starts a deal of the given cards to the local hand. The counter is reset first because each
    /// DoDealing step reads cards[m_index - 1]. The deal sound starts at once, alongside the first
    /// step.
    /// </summary>
    public void DoDeal(enTableState state, List<CardVo> cards, DealCallBack callback)
    {
        m_index = 0;
        DoDealing(state, cards, callback);

        // 播放发牌音效
        MgrHelper.SoundMgr.PlayEffect("109");
    }

    /// <summary>
    /// Deals one card per DOTween interval and then schedules the next step from the completion
    /// callback, so the steps run strictly one after another. In RequestMove state the interval is
    /// 0 and the opponents' card counts are not touched. Otherwise each step waits 0.1 s. For 13
    /// cards that is about 1.3 s, with the three opponents' counts rising 1, 2, … 13 in step with
    /// the local hand. cards must hold at least one card.
    /// </summary>
    private void DoDealing(enTableState state, List<CardVo> cards, DealCallBack callback)
    {
        float timeout = state == enTableState.RequestMove ? 0 : 0.1f;

        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(timeout);
        seq.OnComplete(() => {
            m_index += 1;
            if (state != enTableState.RequestMove)
            {
                // The opponents' face-down counts are set to the number of cards dealt so far, the
                // same as the local hand size at this step.
                m_frontGameView.SetCardNum(m_index);
                m_faceGameView.SetCardNum(m_index);
                m_nextGameView.SetCardNum(m_index);
            }

            m_meGameView.DoDeal(cards[m_index - 1]);

            // After the last card, DealEnd is given the selection view and then the caller's
            // callback runs. It runs only once, after the final card.
            if (m_index < cards.Count)
            {
                DoDealing(state, cards, callback);
            }
            else
            {
                m_meGameView.DealEnd(m_selectCardView);

                callback();
            }

            // The hand width is recalculated after every dealt card, not only at the end, because
            // the hand grows by one card each step.
            NotifyHandCardsRect();
        });
    }

    public void SetActiveMeCtrl(bool active)
    {
        if (m_meGameView != null)
        {
            m_meGameView.SetActiveCtrl(active, null, false);
        }
    }

    public void OnClickCards(CardListVo tipsCards)
    {
        if (m_meGameView != null)
        {
            m_meGameView.OnClickCards(tipsCards);
        }
    }

    public void OnClick_Pass()
    {
        if (m_meGameView != null)
        {
            m_meGameView.OnClick_Pass();
        }
    }

    public void OnClickReset()
    {
        if (m_meGameView != null)
        {
            m_meGameView.OnClick_Reset();
        }
    }

    public void UpdateBtn_Play(bool active)
    {
        if (m_meGameView != null)
        {
            m_meGameView.UpdateBtn_Play(active);
        }
    }

    // 创建游戏视图 
    public void InitGameView()
    {
        // 创建游戏视图
        RemoveGameView();
        m_meGameGo = PathUtil.GetGameUI("UIGameMe");
        m_nextGameGo = PathUtil.GetGameUI("UIGameNext");
        m_faceGameGo = PathUtil.GetGameUI("UIGameFace");
        m_frontGameGo = PathUtil.GetGameUI("UIGameFront");

        // GameObject
        m_meGameGo.transform.SetParent(m_meGo.transform, false);
        m_nextGameGo.transform.SetParent(m_nextGo.transform, false);
        m_faceGameGo.transform.SetParent(m_faceGo.transform, false);
        m_frontGameGo.transform.SetParent(m_frontGo.transform, false);

        m_meGameGo.transform.localScale = Vector3.one;
        m_nextGameGo.transform.localScale = Vector3.one;
        m_faceGameGo.transform.localScale = Vector3.one;
        m_frontGameGo.transform.localScale = Vector3.one;

        // MonoBehavior
        m_meGameView = m_meGameGo.AddComponent<MeGameView>();
        m_nextGameView = m_nextGameGo.AddComponent<PlayerGameView>();
        m_faceGameView = m_faceGameGo.AddComponent<PlayerGameView>();
        m_frontGameView = m_frontGameGo.AddComponent<PlayerGameView>();

        // Every view gets InitView before its start-of-game setup. The Me view then shows its
        // start view, and the opponents' card counts are zeroed.
        m_meGameView.InitView();
        m_nextGameView.InitView();
        m_faceGameView.InitView();
        m_frontGameView.InitView();
        
        m_meGameView.InitStartView();
        m_faceGameView.zeroCard();
        m_frontGameView.zeroCard();
        m_nextGameView.zeroCard();

        // Card selection stays off until a deal or turn turns it back on.
        m_selectCardView.IsActive = false;
    }

    /// <summary>
    /// Shows the waiting panel and clears the table cards of all four seats.
    /// </summary>
    public void ClearTableCards()
    {
        // 等待
        SetWaitingAcitive(true);

        m_meGameView.ClearTableCards();
        
        m_faceGameView.ClearTableCards();
        m_frontGameView.ClearTableCards();
        m_nextGameView.ClearTableCards();
    }

    public void RemoveGameView()
    {
        // Clearing the Me view also resets the hand cards in the selection view by passing null,
        // so it no longer refers to cards from the removed view.
        if (m_meGameGo != null)
        {
            m_meGameGo.transform.Clear();
            m_meGameGo = null;

            m_selectCardView.InitHandCardsView(null);
        }

        if (m_nextGameGo != null)
        {
            m_nextGameGo.transform.Clear();
        }

        if (m_faceGameGo != null)
        {
            m_faceGameGo.transform.Clear();
            m_faceGameGo = null;
        }

        if (m_frontGameGo != null)
        {
            m_frontGameGo.transform.Clear();
            m_frontGameGo = null;
        }
    }
    #region logic
    /// <summary>
    /// 初始化面板
    /// </summary>
    private void InitVew()
    {
        // Cards are matched to the scene templates by these exact object names.
        m_cardSuit.Clear();
        string[] suitNames = new string[] {
            "special_card_normal",
            "special_card_bigtwo",
            "special_card_FullHouse",
            "special_card_FourOfAKind",
            "special_card_Straight",
            "special_card_Flush",
        };

        for (int i = 0; i < suitNames.Length; i++)
        {
            // GameObject.Find only finds active objects, and each template is deactivated and
            // detached from its parent right after being found. This is why the lookup works only
            // once, in Awake.
            var go = GameObject.Find(suitNames[i]);
            go.SetActive(false);
            go.transform.SetParent(null);

            m_cardSuit.Add(suitNames[i], go.transform);
        }

        // The TableCamera is looked up two levels above this object, so the table must sit in that
        // hierarchy. The selection component is added to the camera's object.
        var tableCamera = transform.parent.parent.transform.Find("TableCamera").GetComponent<Camera>();
        m_selectCardView = tableCamera.gameObject.AddComponent<CardSelectView>();
        m_selectCardView.IsActive = false;

        m_meGo = GoHelper.GetGo(transform, "go_me");
        m_nextGo = GoHelper.GetGo(transform, "go_next");
        m_faceGo = GoHelper.GetGo(transform, "go_face");
        m_frontGo = GoHelper.GetGo(transform, "go_front");
        m_giftGo = GoHelper.GetGo(transform, "go_gift");

        m_progress = transform.Get<Text>("txt_progress");
        m_bet = transform.Get<Text>("txt_odds");
        m_network = transform.Get<Image>("img_network");

        // 功能按钮
        m_countBtn = transform.Get<Button>("btn_count");
        m_recordBtn = transform.Get<Button>("btn_record");
        if (m_countBtn != null)
        {
            m_countBtn.onClick.AddListener(OnClick_Count);
        }
        if (m_recordBtn != null)
        {
            m_recordBtn.onClick.AddListener(OnClick_Record);
        }

        m_robotTransform = transform.Get<Transform>("content_robot");
        // Get is called on the container without a null check, so "content_robot" must exist. Only
        // the button lookup inside it is optional.
        m_robotBtn = m_robotTransform.Get<Button>("btn_robot");
        if (m_robotBtn != null)
        {
            m_robotBtn.onClick.AddListener(OnClick_Robot);
        }

        m_highRobotTransform = transform.Get<Transform>("content_robot_2");
        m_highRobotBtn = m_highRobotTransform.Get<Button>("btn_robot");
        if (m_highRobotBtn != null)
        {
            m_highRobotBtn.onClick.AddListener(OnClick_Robot);
        }

        m_settingTransform = transform.Get<Transform>("content_setting");
        m_settingBtn = m_settingTransform.Get<Button>("btn_setting");
        if (m_settingBtn != null)
        {
            m_settingBtn.onClick.AddListener(OnClick_Setting);
        }

        // 遮罩
        m_strickerMaskFace = transform.Find("mask_bg_face");
        m_strickerMaskMe = transform.Find("mask_bg_me");
        m_strickerMaskFront = transform.Find("mask_bg_front");
        m_strickerMaskNext = transform.Find("mask_bg_next");

        m_strickerMaskFace.gameObject.SetActive(false);
        m_strickerMaskMe.gameObject.SetActive(false);
        m_strickerMaskFront.gameObject.SetActive(false);
        m_strickerMaskNext.gameObject.SetActive(false);

        // 贴图
        m_stickerBtn = transform.Get<Button>("bnt_sticker");
        if (m_stickerBtn != null)
        {
            m_stickerBtn.onClick.AddListener(OnClick_Sticker);
        }

        // 活动
        m_activityTransform = transform.Get<Transform>("content_activity");
        m_activityBtn = m_activityTransform.Get<Button>("btn_activity");
        if (m_activityBtn != null)
        {
            m_activityBtn.onClick.AddListener(OnClick_Activity);
        }

        // 玩家信息
        m_name = transform.Get<Text>("txt_name_me");
        m_level = transform.Get<Text>("txt_lv");
        m_avatar = transform.Get<Image>("img_avatar");
        m_coin = transform.Get<Text>("txt_coin");
        m_title = transform.Get<Image>("img_title");

        // 等待
        m_waiting = transform.Get<Transform>("pan_waiting");
        // Hides the waiting panel and the chat bubble at start. ClearTableCards and RollMessage
        // show them again later.
        SetWaitingAcitive(false);

        m_talkMsgBg = transform.Get<Transform>("img_bg_info_2");
        m_talkMsgBg.gameObject.SetActive(false);
    }

    public void SetWaitingAcitive(bool active)
    {
        if (m_waiting != null)
        {
            m_waiting.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// These handlers only send notifications or open UI; they keep no state in this view.
    /// </summary>
    private void OnClick_Count()
    {
        AppFacade.Instance.SendNotification("view_b2_table_on_click_cards_record");
    }

    private void OnClick_Record()
    {
        AppFacade.Instance.SendNotification("view_b2_table_on_click_history");
    }

    private void OnClick_Robot()
    {
        UIView.ShowUI<FunctionAutoPlayView>();
    }

    private void OnClick_Setting()
    {
        Debug.Log("OnClick_Setting");
        UIView.ShowUI<SettingView>();
    }

    private void OnClick_Sticker()
    {
        AppFacade.Instance.SendNotification("view_b2_table_show_sticker_ui");
    }

    private void OnClick_Activity()
    {
        AppFacade.Instance.SendNotification("view_b2_table_show_activity_ui");
    }

    /// <summary>
    /// 设置功能按钮
    /// </summary>
    /// <param name="tab"></param>
    /// <param name="active"></param>
    public void SetFunctionBtn(enB2TableFunTab tab, bool active)
    {
        // Only the card-record, history and setting tabs map to buttons. Any other tab, or a
        // button that was not found, is logged and left unchanged.
        Button btn = null;
        switch (tab)
        {
            case enB2TableFunTab.enRecordCard:
                btn = m_countBtn;
                break;
            case enB2TableFunTab.enHistoryRecord:
                btn = m_recordBtn;
                break;
            case enB2TableFunTab.enSetting:
                btn = m_settingBtn;
                break;
        }

        if (btn == null)
        {
            Debug.LogFormat("B2Table View Init Function Btn Error, lost btn = {0}", tab);
            return;
        }

        // 灰色
        var btnImage = btn.GetComponent<Image>();
        if (active)
        {
            btn.interactable = true;
            btnImage.material = null;
        }
        else
        {
            btn.interactable = false;
            btnImage.material = PathUtil.GetGrayMaterial();
        }
    }

    public void SetGameActivityBtnActive(bool active)
    {
        m_activityTransform.gameObject.SetActive(active);
    }

    public void SetAIAutoPlay(bool bHigh)
    {
        // Exactly one robot container is visible: the high one when bHigh is true, otherwise the
        // normal one.
        m_highRobotTransform.gameObject.SetActive(bHigh);
        m_robotTransform.gameObject.SetActive(!bHigh);
    }

    public void SetStickerBtnActive(bool active)
    {
        if (m_stickerBtn == null)
        {
            return;
        }
        var btnImage = m_stickerBtn.GetComponent<Image>();
        // 灰色
        if (active)
        {
            m_stickerBtn.interactable = true;
            btnImage.material = null;
        }
        else
        {
            m_stickerBtn.interactable = false;
            btnImage.material = PathUtil.GetGrayMaterial();
        }
    }

    /// <summary>
    /// Spawns a gift prefab at the sender's seat node and, after a 0.2 s delay, moves it over 0.7 s
    /// to the receiver's node. After a further 0.5 s it swaps the start image for the end image.
    /// The object is destroyed 0.2 + 0.7 + 0.5 + 3 = 4.4 s after spawning, which leaves the end
    /// image visible for 3 s.
    /// </summary>
    public void ShowGiftAnimation(string iconName, string animationName, enTableSite from, enTableSite to)
    {
        Debug.LogFormat("send gift from = {0}, to = {1}, icon = {2}, ani = {3}", from, to, iconName, animationName);

        var targetTransform = GetPlayerNode(to);
        var sourceTransform = GetPlayerNode(from);

        var giftPrefab = PathUtil.GetGiftPrefab(animationName);
        giftPrefab.transform.SetParent(m_giftGo.transform);
        giftPrefab.transform.position = sourceTransform.position;
        giftPrefab.transform.localScale = Vector3.one;
        Transform startItem = giftPrefab.transform.Find("img_start");
        Transform endItem = giftPrefab.transform.Find("img_end");

        startItem.gameObject.SetActive(true);
        endItem.gameObject.SetActive(false);

        float startDelayTimer = 0.2f;
        float moveDurtationTimer = 0.7f;
        float finishDelayTimer = 0.5f;
        float finishAnimationTimer = 3f;

        GameObject.DestroyObject(giftPrefab, startDelayTimer + moveDurtationTimer + finishDelayTimer + finishAnimationTimer);

        Sequence seq = DOTween.Sequence();
        // 延迟开始动画
        seq.PrependInterval(startDelayTimer);

        // 移动
        var timer = targetTransform.position - sourceTransform.position;
        seq.Append(giftPrefab.transform.DOMove(timer, moveDurtationTimer).SetRelative().SetEase(Ease.InOutQuad));

        // 切换到结束动画
        seq.AppendInterval(finishDelayTimer);
        seq.OnComplete(()=>{
            startItem.gameObject.SetActive(false);
            endItem.gameObject.SetActive(true);
        });
    }

    /// <summary>
    /// Plays a sticker on a seat's "place_player" node. It is full size for Me and scaled to 0.6 on
    /// x and y for opponents.
    /// </summary>
    public void ShowStickerAnimation(string animationAsset, enTableSite site)
    {
        var targetTransform = GetPlayerNode(site);
        Transform mask = null;
        Vector3 targetScale = Vector3.one;
        switch (site)
        {
            case enTableSite.Me:
                targetScale = Vector3.one;
                mask = m_strickerMaskMe;
                break;
            case enTableSite.Next:
                targetScale = new Vector3(0.6f, 0.6f, 1);
                mask = m_strickerMaskNext;
                break;
            case enTableSite.Face:
                targetScale = new Vector3(0.6f, 0.6f, 1);
                mask = m_strickerMaskFace;
                break;
            case enTableSite.Front:
                targetScale = new Vector3(0.6f, 0.6f, 1);
                mask = m_strickerMaskFront;
                break;
        }

        if (targetTransform == null)
        {
            Debug.LogFormat("Sticker Error, lost node, tableSite = {0}", site);
            return;
        }

        if (mask == null) {
            Debug.LogFormat("Sticker Error, lost mask node, tableSite = {0}", site);
            return;
        }

        // An active mask means this seat already has a sticker playing. A new request for that
        // seat is dropped until the AnimationUtil callback hides the mask again.
        if (mask.gameObject.activeSelf)
        {
            return;
        }
        mask.gameObject.SetActive(true);

        var stickPrefab = PathUtil.GetStickerItem(animationAsset);
        stickPrefab.transform.SetParent(targetTransform);
        stickPrefab.transform.localPosition = Vector3.zero;
        stickPrefab.transform.localScale = targetScale;

        var animationUtil = stickPrefab.GetComponent<AnimationUtil>();
        // The prefab must carry an AnimationUtil component, whose callback hides the mask and
        // re-opens the seat for stickers.
        animationUtil.CallBack = ()=>{
            mask.gameObject.SetActive(false);
        };
    }

    // 初始化个人信息
    public void SetUserInfo(TablePlayerInfo player)
    {
        // Fills only the local player's labels. Each widget is optional and skipped when not
        // found.
        if (m_name != null)
        {
            m_name.text = player.profile.name;
        }

        if (m_level != null)
        {
            m_level.text = player.profile.level.ToString();
        }

        if (m_title != null)
        {
            // A title id of 0 hides the title image. Any other id is looked up through NativeCache
            // to get the sprite's image name.
            if (player.profile.title == 0)
                m_title.gameObject.SetActive(false);
            else
            {
                m_title.gameObject.SetActive(true);
                m_title.sprite = PathUtil.GetTitle(Singleton<NativeCache>.Instance.GetImgName(player.profile.title));
            }
        }

        if (m_avatar != null)
        {
            m_avatar.sprite = PathUtil.GetAvatar(player.profile.avatar);
        }

        if (m_coin != null)
        {
            m_coin.text = StringUtil.CoinFormatString(player.profile.coin);
        }
    }
    #endregion
    public void SetSelectCardView(bool active){
        m_selectCardView.IsActive = active;
    }

    /// <summary>
    /// Forwards the win effect to the winner's seat view. For Me, the round-win avatar effect also
    /// plays on this view's own avatar. A different sound is played depending on whether the local
    /// player or an opponent won.
    /// </summary>
    public void ShowWinEffect(enTableSite site, float delay, float durtion)
    {
        switch(site){
            case enTableSite.Me:
            B2TableUtil.ShowRoundWinAvatar(m_avatar.transform,delay);
                m_meGameView.ShowWinEffect(site, delay, durtion);
                break;
            case enTableSite.Face:
                m_faceGameView.ShowWinEffect(site, delay, durtion);
                break;
            case enTableSite.Front:
                m_frontGameView.ShowWinEffect(site, delay, durtion);
                break;
            case enTableSite.Next:
                m_nextGameView.ShowWinEffect(site, delay, durtion);
                break;
        }
        if (site == enTableSite.Me) {
            MgrHelper.SoundMgr.PlayEffect("926");
        }else {
            MgrHelper.SoundMgr.PlayEffect("927");
        }
    }

    /// <summary>
    /// 重新计算手牌宽度
    /// </summary>
    public void NotifyHandCardsRect()
    {
        if (m_meGameView != null)
        {
            m_meGameView.NotifyHandCardsRect();
        }
    }
}
