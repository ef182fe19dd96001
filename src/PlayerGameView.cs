/*
 * Shows another player's seat: profile, hand-card count, countdown clock, played cards and a
 * warning when only one card is left. InitView finds children by name and wires two buttons that
 * open gift views for the stored player info. The turn methods mirror the local seat's view:
 * SetGameInit starts the clock, and Pass and DoPlayCards stop it and fill the play area.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PlayerGameView : MonoBehaviour {

    Text m_lv;
    Text m_name;
    Text m_handCardNum;
    Text m_clockNum;

    Image m_avatar;
    Image m_title;
    Text m_coin;
    Image m_cardBg;
    Image m_clockImg;
    Transform m_playCardsList;
    GameObject m_clockGo;
    TimerUtil m_timerUtil;

    Button m_info;
    Button m_click;

    /// <summary>
    /// Set by SetUserInfo and sent with both button clicks; it stays null until the first non-null
    /// SetUserInfo.
    /// </summary>
    TablePlayerInfo m_playerInfo;
    public void InitView()
    {
        m_playCardsList = GoHelper.Get<Transform>(transform, "play_cards");

        m_info = GoHelper.Get<Button>(transform, "btn_info");
        if (m_info != null)
        {
            // The lambda reads m_playerInfo when clicked, not when wired, so it always sends the
            // latest info.
            m_info.onClick.AddListener(() =>
            {
                AppFacade.Instance. SendNotification("view_b2_table_show_give_gift_ui", m_playerInfo);
            });
        }

        Transform player = GoHelper.Get<Transform>(transform, "player");
        if (player != null)
        {
            m_avatar = GoHelper.Get<Image>(player, "img_avatar");
            m_lv = GoHelper.Get<Text>(player, "txt_lv_num");
            m_name = GoHelper.Get<Text>(player, "player_name");
            m_title = GoHelper.Get<Image>(player, "img_title");
            m_cardBg = GoHelper.Get<Image>(player, "bg_poker");
            m_handCardNum = GoHelper.Get<Text>(player, "txt_count_num");
            m_coin = GoHelper.Get<Text>(player, "txt_coin");
        }

        //倒计时
        m_clockGo = GoHelper.GetGo(transform, "game_clock");
        if (m_clockGo != null)
        {
            m_clockImg = GoHelper.Get<Image>(m_clockGo.transform, "fill_count");
            m_clockNum = GoHelper.Get<Text>(m_clockGo.transform, "txt_num");
            if (m_clockNum != null)
            {
                m_timerUtil = m_clockNum.gameObject.AddComponent<TimerUtil>();
                m_timerUtil.SetBegin(10);
            }

            m_clockGo.SetActive(false);
        }

        m_click = GoHelper.Get<Button>(transform, "btn_click");
        if (m_click != null)
        {
            m_click.onClick.AddListener(() =>
            {
                UIView.ShowUI<ShowGiftView>(m_playerInfo);
            });
        }

        m_lastOneWarning =  GoHelper.Get<Transform>(transform, "pan_last");
        // The one-card warning starts hidden; DoPlayCards and ClearTableCards switch it.
        m_lastOneWarning.gameObject.SetActive(false);
    }

    public void ClearTableCards()
    {
        ClearPlayCards();
        SetLastOneWarningActive( false );
    }

    #region 界面显示 = 人物信息 + 玩牌动画 + 倒计时

    public void SetUserInfo(TablePlayerInfo playerInfo)
    {
        // A null argument leaves the previous player info and display in place.
        if (playerInfo == null)
        {
            return;
        }
        m_playerInfo = playerInfo;

        //头像
        if (m_name != null)
        {
            m_name.text = m_playerInfo.profile.name;
        }

        if (m_lv != null)
        {
            m_lv.text = m_playerInfo.profile.level.ToString();
        }

        if (m_title != null)
        {
            // A title of 0 means no title, so the image is hidden; any other value is turned into
            // an image name through NativeCache.
            if (m_playerInfo.profile.title == 0)
            {
                m_title.gameObject.SetActive(false);
            }
            else
            {
                m_title.gameObject.SetActive(true);
                m_title.sprite = PathUtil.GetTitle(Singleton<NativeCache>.Instance.GetImgName(m_playerInfo.profile.title));
            }
        }

        if (m_avatar != null)
        {
            m_avatar.sprite = PathUtil.GetAvatar(m_playerInfo.profile.avatar);
        }

        if (m_coin != null)
        {
            m_coin.text = StringUtil.CoinFormatString(m_playerInfo.profile.coin);
        }
    }
    
    public void ClearPlayCards()
    {
        GoHelper.ClearChild(m_playCardsList);
    }

    /// <summary>
    /// Shows a count of 0 and, if the container exists, clears played cards.
    /// </summary>
    public void zeroCard()
    {
        SetCardNum(0);
        if (m_playCardsList != null)
        {
            ClearPlayCards();
        }

    }

    public void SetCardNum(int num)
    {
        if (m_handCardNum != null)
        {
            m_handCardNum.text = num.ToString();
        }
    }

    /// <summary>
    /// Starts the countdown first and then clears the previous play from this seat's area.
    /// </summary>
    public void SetGameInit(int timeout)
    {
        B2TableUtil.StartClock(m_clockGo, m_clockImg, m_timerUtil, timeout);
        
        ClearPlayCards();
    }

    public void Pass()
    {
        EndClock();
        m_clockGo.SetActive(false);
        B2TableUtil.DoPass(m_playCardsList);
    }    

    public void EndClock()
    {
        B2TableUtil.EndClock(m_clockGo, m_timerUtil);
    }

    public void DoPlayCards(Player player, CardListVo cards, Dictionary<string, Transform> cardSuit)
    {
        EndClock();
        // The count comes from player, so player must already reflect this play. For example, 2
        // cards before playing 1 gives a count of 1, which shows the warning; any other count
        // hides it.
        SetCardNum(player.GetHandCardCount());

        SetLastOneWarningActive( player.GetHandCardCount() == 1 );
        B2TableUtil.CreatePlayCardsItem(m_playCardsList, cards, cardSuit);
    }

    #endregion

    #region 剩一张报警
    Transform m_lastOneWarning;

    void SetLastOneWarningActive( bool bActive )
    {
        // SetActive is called only when the state actually changes.
        if (m_lastOneWarning != null && m_lastOneWarning.gameObject.activeSelf != bActive)
            m_lastOneWarning.gameObject.SetActive(bActive);
    }

    #endregion

    #region 结算
    public void ShowWinEffect(enTableSite site, float delay, float durtion)
    {
        // The avatar effect and the played-cards effect both start after the same delay.
        B2TableUtil.ShowRoundWinAvatar(m_avatar.transform, delay);
        B2TableUtil.ShowWin(m_playCardsList, delay, durtion);
    }
    #endregion
}
