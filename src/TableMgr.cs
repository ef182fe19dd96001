/*
 * Runs the table: seat order, players, the last play to beat (FrontPlayer and FrontCards) and card
 * statistics. Starting a game installs the game's card rule and AI and resets the statistics. A
 * move request marks the seat to act and clears cached hints. While the table is Playing, Update
 * can choose and send the local player's move automatically. Hint clicks step through cached
 * candidate plays, either all plays or those of one pattern.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class TableMgr:MonoBehaviour
{
	private enTableState m_state;
    /// <summary>
    /// Seats in turn order. Subclasses fill this in InitSiteOrder, which runs from the constructor.
    /// </summary>
    protected List<enTableSite> m_siteOrder = new List<enTableSite>();
    private CardsStatisticsMgr m_statisticsCardMgr = new CardsStatisticsMgr();

	public List<Player> m_players = new List<Player>();

	public Player FrontPlayer;
	public CardListVo FrontCards;

	/// <summary>
	/// Click counter for the all-patterns hint list; it is reset on each move request.
	/// </summary>
	private int m_tipsClickCnt;
	private List<CardListVo> m_validCard;

	/// <summary>
	/// Per-pattern hint counters and candidate lists. Both are cleared on each move request,
	/// because the candidates depend on the cards to beat.
	/// </summary>
	private Dictionary<enB2Rule, int> m_tipsClickB2Rule = new Dictionary<enB2Rule, int>();
	private Dictionary<enB2Rule, List<CardListVo>> m_validCardB2Rule = new Dictionary<enB2Rule, List<CardListVo>>();
	/// <summary>
	/// UTC time, as given by TimeUtil, before which auto-play waits.
	/// </summary>
	private int m_thinkTime;

    public TableMgr()
    {
        InitSiteOrder();
    }
	protected abstract void InitSiteOrder();

    public virtual void Start()
    {
	}

    public virtual void Update()
    {
		switch (m_state)
		{
			case enTableState.Ready:
				break;
			case enTableState.Waiting:
				break;
			case enTableState.Playing:
				OnPlayingUpdate();
				break;
			case enTableState.RequestMove:
				break;
			case enTableState.RoundEnd:
				break;
			case enTableState.AllEnd:
				break;
		}
	}

	/// <summary>
	/// Runs only with auto-play on, after the think time and while the local seat is TablePlaying.
	/// The seat is set to TableWait before the move is sent, so the following frames do not send it
	/// again.
	/// </summary>
	private void OnPlayingUpdate()
	{
		SettingProxy settingProxy = AppFacade.Instance.RetrieveProxy(SettingProxy.NAME) as SettingProxy;
		if (!settingProxy.IsOpenAutoPlay)
		{
			return;
		}
		int utcTime = TimeUtil.GetUtcTime();
		if (utcTime < m_thinkTime)
		{
			return;
		}
		Player player = GetPlayer(enTableSite.Me);
		if (player == null || player.State != enPlayerState.TablePlaying)
		{
			return;
		}
		player.State = enPlayerState.TableWait;

		bool isHighLevel = settingProxy.IsHighLevelAI;
		CardListVo result = AIUtil.GetBestCardSuit(player, player.HandCard, FrontPlayer, FrontCards, isHighLevel);
		// A null AI result means no valid play was found, so a pass is requested.
		if (result == null)
		{
			AppFacade.Instance.SendNotification("view_b2_table_send_move_req", new KeyValuePair<enPlayOperationType, List<CardVo>>(enPlayOperationType.Pass, null));
		}
		else
		{
			AppFacade.Instance.SendNotification("view_b2_table_send_move_req", new KeyValuePair<enPlayOperationType, List<CardVo>>(enPlayOperationType.Play, result.GetCards()));
		}
	}

	/// <summary>
	/// Call on every turn change. It clears the hint caches, makes only the named seat TablePlaying
	/// and sets when auto-play may act.
	/// </summary>
	public void OnReqMove(enTableSite site, int thinkTime)
	{
		m_tipsClickCnt = 0;
		m_tipsClickB2Rule.Clear();
		m_validCard = null;
		m_validCardB2Rule.Clear();

		foreach (var player in m_players)
		{
			player.State = player.Site == site ? enPlayerState.TablePlaying : enPlayerState.TableWait;
		}
		m_thinkTime = thinkTime;
	}

	/// <summary>
	/// Computes all candidate plays once per move request, then returns them in turn. With 3
	/// candidates, clicks return 0, 1, 2, 0 and so on. It returns null when no play exists.
	/// </summary>
	public CardListVo OnClickCardsTips()
	{
		Player player = GetPlayer(enTableSite.Me);
		if (m_validCard == null)
		{
			m_validCard = B2AIUtil.GetAllTipsCardSuitByCard(player, player.HandCard, FrontPlayer, FrontCards);
		}

		if (m_validCard == null || m_validCard.Count == 0)
		{
			return null;
		}

		int c = m_tipsClickCnt % m_validCard.Count;
		m_tipsClickCnt++;
		return m_validCard[c];
    }

	/// <summary>
	/// Same cycling, but for a single pattern, with its own candidate list and counter.
	/// </summary>
	public CardListVo OnClickCardsTips(enB2Rule rule)
	{
		Player player = GetPlayer(enTableSite.Me);
		if (!m_validCardB2Rule.ContainsKey(rule))
		{
			List<CardListVo> cardSuits = B2AIUtil.GetAllTipsCardSuit(rule, player, player.HandCard, FrontPlayer, FrontCards);
			m_validCardB2Rule.Add(rule, cardSuits);
		}
		List <CardListVo> result = m_validCardB2Rule[rule];
		if (result == null || result.Count ==0)
		{
			return null;
		}

		// The counter is read before it is incremented. The first click stores 1 and returns index
		// 0, the next returns 1 and stores 2, and so on, taken modulo the number of candidates.
		int c = GetRuleTipsCnt(rule) % result.Count;
		return result[c];
	}

	public void OnPlayCards(Player player, CardListVo cards)
	{
		m_statisticsCardMgr.addPlayCards(player, cards);
		
	}

	public void StartGame()
    {
        ResetTable();
    }

	public CardsStatisticsMgr GetCardsStatisticsMgr()
	{
		return m_statisticsCardMgr;
	}

    #region Setter Getter

    public enTableState State
	{
		get
		{
			return m_state;
		}
		set
		{
			m_state = value;
		}
	}

	public Player GetPlayer(enTableSite site)
	{
		foreach (var player in m_players)
		{
			if (player.Site == site)
			{
				return player;
			}
		}

		return null;
	}

	public Player GetNextPlayer(enTableSite site)
	{
		return GetPlayer(site, 1);
	}

	public Player GetFacePlayer(enTableSite site)
	{
		return GetPlayer(site, 2);
	}

	public Player GetFrontPlayer(enTableSite site)
	{
		return GetPlayer(site, -1);
	}

    #endregion

    /// <summary>
    /// Finds the seat's index in turn order and moves by offset. Negative indexes are wrapped up by
    /// 4 and then reduced modulo the seat count. With four seats, index 0 and offset -1 gives -1,
    /// then 3; index 3 and offset 1 gives 4 % 4, which is 0. An unknown seat gives null.
    /// </summary>
    public Player GetPlayer(enTableSite site, int offset)
	{
		if (m_siteOrder.Count <= 0)
		{
			Debug.Log("siteOrder 未初始化");
			return null;

        }

        int index = -1;
		for (int i = 0; i < m_siteOrder.Count; i++)
		{
			if (m_siteOrder[i] == site)
			{
				index = i;
			}
		}

		if (index < 0)
		{
			return null;
		}

		index = index + offset;
		while (index < 0)
		{
			index += 4;
		}
		index %= m_siteOrder.Count;
		enTableSite result = m_siteOrder[index];
		return GetPlayer(result);
	}

	/// <summary>
	/// Installing the rule here comes before the statistics reset, because Reset sorts the deck
	/// through CardRule.
	/// </summary>
	private void ResetTable()
	{
		FrontPlayer = null;
		FrontCards = null;
		CardRule.InitRule(new B2Rule());
		AIUtil.InitAIUtil(new B2AIUtil(this));

        m_statisticsCardMgr.Reset();
    }

	private void RegisterLister()
	{
		Messenger.AddListener<Player, CardListVo>(MsgConst.PLAY_CARDS, OnPlayCards);        
    }

	private void RemoveLister()
	{
        Messenger.RemoveListener<Player, CardListVo>(MsgConst.PLAY_CARDS, OnPlayCards);
    }

	/// <summary>
	/// Returns the current count for the pattern and then adds one; a pattern seen for the first
	/// time returns 0 and stores 1.
	/// </summary>
	private int GetRuleTipsCnt(enB2Rule rule)
	{
		if (m_tipsClickB2Rule.ContainsKey(rule))
		{
			return m_tipsClickB2Rule[rule]++;
		}
		m_tipsClickB2Rule.Add(rule, 1);
		return 0;
	}
}
