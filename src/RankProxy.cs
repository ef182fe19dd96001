/*
 * Caches ranking data per tab. Player lists and self ranks go in dictionaries keyed by enRankTab,
 * and the guild list has its own field because its element type differs. SendRankList sends four
 * "rankList" requests to the Hall server, with ids 1 to 4. Each callback maps its id to a tab,
 * stores the list and the self rank, then posts VIEW_RANK_UPDATE_CURRANK with that tab. Replies
 * may come back in any order, and each one is handled on its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankProxy : Proxy, IProxy
{
    public static string NAME = "RankProxy";

    public RankProxy()
        : base(NAME) { }

    /// <summary>
    /// 各种排行榜数据
    /// </summary>
    private Dictionary<enRankTab, List<RankRoleVo>> m_roleRankList
        = new Dictionary<enRankTab, List<RankRoleVo>>();

    private Dictionary<enRankTab, MyRankData> m_myRank
        = new Dictionary<enRankTab, MyRankData>();

    /// <summary>
    /// This starts as an empty list, so GetGuildRanks gives a non-null list before the first reply,
    /// unless a reply stores null.
    /// </summary>
    private List<RankGuildVo> m_guildRankList = new List<RankGuildVo>();

    ~RankProxy()
    {

    }

    /// <summary>
    /// 获取玩家排行榜数据
    /// </summary>
    /// <param name="tab"></param>
    /// <returns></returns>
    public List<RankRoleVo> GetRanks(enRankTab tab)
    {
        // Guild data is never stored in m_roleRankList, so the guild tab returns null here.
        // Callers read null as no data.
        if(tab == enRankTab.enRankTab_Guild)
        {
            return null;
        }
        // Before the reply for a tab arrives, its key is missing and null is returned.
        if (m_roleRankList.ContainsKey(tab))
        {
            return m_roleRankList[tab];
        }

        return null;
    }

    /// <summary>
    /// 获取公会排行榜数据
    /// </summary>
    /// <returns></returns>
    public List<RankGuildVo> GetGuildRanks()
    {
        return m_guildRankList;
    }

    /// <summary>
    /// 设置玩家排行榜数据
    /// </summary>
    /// <param name="tab"></param>
    /// <param name="list"></param>
    public void SetRanks(enRankTab tab, List<RankRoleVo> list)
    {
        if (m_roleRankList.ContainsKey(tab))
        {
            // The new list replaces the old one by reference; the lists are not merged.
            m_roleRankList[tab] = list;
        }
        else
        {
            m_roleRankList.Add(tab, list);
        }
    }

    public void SetRanks(enRankTab tab, List<RankGuildVo> list)
    {
        // The tab argument is ignored, because there is only one guild list. The compiler picks
        // this overload when the list holds RankGuildVo elements.
        m_guildRankList = list;
    }

    public void SetMyRank(enRankTab tab, MyRankData myRank)
    {
        // Self ranks for all four tabs, guild included, share this dictionary, and a new value
        // replaces the old one.
        if (m_myRank.ContainsKey(tab))
        {
            m_myRank[tab] = myRank;
        }
        else
        {
            m_myRank.Add(tab, myRank);
        }
    }

    public MyRankData GetMyRank(enRankTab tab)
    {
        if (m_myRank.ContainsKey(tab))
        {
            return m_myRank[tab];
        }

        return null;
    }

    public void SendRankList()
    {
        {
            RankListReq req = new RankListReq();
            // Ids map to tabs in the callbacks: 1 to Rich, 2 to Win, 3 to RP and 4 to Guild.
            req.id = 1;
            NetHelper.Instance.Send<RankRoleListRes>(enServerType.Hall, "rankList", req, (res) =>
            {
                enRankTab tab = enRankTab.enRankTab_Rich;
                SetRanks(tab, res.result.list);
                SetMyRank(tab, res.result.myRankData);

                AppFacade.Instance.SendNotification(Notify.VIEW_RANK_UPDATE_CURRANK, tab);
            });
        }

        {
            RankListReq req = new RankListReq();
            req.id = 2;
            NetHelper.Instance.Send<RankRoleListRes>(enServerType.Hall, "rankList", req, (res) =>
            {
                enRankTab tab = enRankTab.enRankTab_Win;
                SetRanks(tab, res.result.list);
                SetMyRank(tab, res.result.myRankData);

                AppFacade.Instance.SendNotification(Notify.VIEW_RANK_UPDATE_CURRANK, tab);
            });
        }

        {
            RankListReq req = new RankListReq();
            req.id = 3;
            NetHelper.Instance.Send<RankRoleListRes>(enServerType.Hall, "rankList", req, (res) =>
            {
                enRankTab tab = enRankTab.enRankTab_RP;
                SetRanks(tab, res.result.list);
                SetMyRank(tab, res.result.myRankData);

                AppFacade.Instance.SendNotification(Notify.VIEW_RANK_UPDATE_CURRANK, tab);
            });
        }

        {
            RankListReq req = new RankListReq();
            req.id = 4;
            // The guild reply is parsed as RankGuildListRes, so its list is List<RankGuildVo> and
            // the guild SetRanks overload is chosen.
            NetHelper.Instance.Send<RankGuildListRes>(enServerType.Hall, "rankList", req, (res) =>
            {
                enRankTab tab = enRankTab.enRankTab_Guild;
                SetRanks(tab, res.result.list);
                SetMyRank(tab, res.result.myRankData);
                AppFacade.Instance.SendNotification(Notify.VIEW_RANK_UPDATE_CURRANK, tab);
            });
        }
    }
}
