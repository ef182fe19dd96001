/*
 * Extends TableMgr for a four-seat table. It builds players from a status message, keeping real
 * cards for the local player and only a card count for the others. Each seat is mapped relative to
 * the local player's PlayerSite, so Site must be set first. PlayCards records the latest non-empty
 * play as FrontCards and FrontPlayer. InitHistory replays logged plays through PlayCards without
 * taking cards out of hands.
 */
using System.Collections.Generic;

/// <summary>
/// B2遊戲桌、玩家管理
/// </summary>
public class B2TableManager : TableMgr
{
	public PlayerSite m_site;

	public int Bet;

	/// <summary>
	/// 初始化玩家顯示順序
	/// </summary>
	protected override void InitSiteOrder()
	{
		// The list is cleared first, so calling this again rebuilds the order instead of appending
		// duplicate seats.
		m_siteOrder.Clear();
		m_siteOrder.Add(enTableSite.Me);
		m_siteOrder.Add(enTableSite.Next);
		m_siteOrder.Add(enTableSite.Face);
		m_siteOrder.Add(enTableSite.Front);
	}

	/// <summary>
	/// 使用創桌訊息初始化玩家資訊
	/// </summary>
	/// <param name="data"></param>
	public void InitPlayerInfo(StatusRespondStatus data)
	{
		int playerId = data.me.player;
		Bet = data.bet;
		// Site must be assigned before the loop, because every other player's seat is worked out
		// relative to it.
		Site = B2TableUtil.GetPlayerSite(playerId);

		m_players.Clear();
		foreach(TablePlayerInfo info in data.players)
		{
			Player p = new Player();
			p.InitUserInfo(info.profile);
			if(info.player == Site.me.id)
			{//自己
				p.Site = enTableSite.Me;
				p.InitHandCards(B2TableProxy.Msg2Card(data.me.cards));
			}
			else
			{
				p.Site = B2TableUtil.GetPlaySiteById(Site, info.player);
				p.InitHandCards(info.cardCount);
			}

			m_players.Add(p);
		}
	}

	public void PlayCards(enTableSite site, CardListVo cards, bool bInitLog)
    {
        Player player = this.GetPlayer(site);
		if (player != null)
        {
			// A null or empty play, such as a pass, leaves FrontCards and FrontPlayer unchanged,
			// but OnPlayCards still fires.
			if (cards != null && cards.GetCards().Count > 0)
			{
				// During a history replay the cards are not removed from the player's hand.
				if(!bInitLog)
				{
					player.PlayCards(cards);
				}
				FrontCards = cards;
				FrontPlayer = player;
			}
			OnPlayCards(player, cards);
		}
    }

	void Update()
	{
		base.Update();
	}

	public PlayerSite Site
	{
		get
		{
			return m_site;
		}
		set
		{
			m_site = value;
		}
	}

	public void InitHistory(List<PlayerCardSuit> logList)
	{
		if (logList == null)
		{
			return;
		}
		foreach (PlayerCardSuit suit in logList)
		{
			enTableSite site = B2TableUtil.GetPlaySiteById(Site, suit.player);
			// A log entry without meld cards stays null and is handled by PlayCards as a pass.
			CardListVo cardList = null;
			if(suit.meld != null && suit.meld.cards != null)
			{
				List<CardVo> cards = B2TableProxy.Msg2Card(suit.meld.cards);
				cardList = new CardListVo(cards);
			}
			PlayCards(site, cardList, true);
		}
	}
}
