/*
 * Keeps the daily activities in memory and sends the detail request for one of them. The list is
 * either replaced whole or updated one id at a time, and lookups by id scan it in order.
 * SendActivityDetail chooses a response type from the activity's detail kind and sends
 * "eventDetail" to the Hall server. When the reply arrives, it stores the returned activity record
 * and then posts a notification specific to that kind, which views pick up.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 代理 : 主要是用于数据网络通讯相关的
/// </summary>
public class ActivityProxy : Proxy, IProxy
{
    /// <summary>
    /// The new keyword hides the base NAME. This string is the name the proxy is constructed with.
    /// </summary>
    public static new string NAME = "ActivityProxy";
    private List<DailyActivityVo> m_activityList = new List<DailyActivityVo>();

    public ActivityProxy() : base(ActivityProxy.NAME)
    {
    }

    ~ActivityProxy()
    {
    }

    public void SetActivityInfo(List<DailyActivityVo> list)
    {
        // Stores the caller's list itself, not a copy, so later per-id updates also change that
        // list.
        m_activityList = list;
    }

    /// <summary>
    /// Works as an upsert. An entry with the same id is replaced where it sits, keeping its index,
    /// and an unknown id is appended at the end.
    /// </summary>
    public void SetActivityInfo(DailyActivityVo vo)
    {
        for (int i=0; i<m_activityList.Count; i++)
        {
            DailyActivityVo record = m_activityList[i];
            if (record.id == vo.id)
            {
                m_activityList[i] = vo;

                return;
            }
        }

        m_activityList.Add(vo);
    }

    public List<DailyActivityVo> GetActivityList()
    {
        return m_activityList;
    }
    
    public List<StoreActivityInfo> GetStoreActivieList()
    {
        List<StoreActivityInfo> list = new List<StoreActivityInfo>();

        foreach (DailyActivityVo record in m_activityList)
        {
            // typeId arrives as a numeric string. int.Parse throws on anything else, and the
            // number is then cast to enActivity.
            enActivity t = (enActivity)(int.Parse(record.typeId));
            if (!ActivityUtil.IsStoreActivy(t))
            {
                continue;
            }

            StoreActivityInfo info = new StoreActivityInfo();
            info.type = StoreActivityType.Activity;
            info.title = ActivityUtil.GetTitle(t);
            // The day is always set to "1" for every store entry.
            info.day = "1";
            info.desc = ActivityUtil.GetTextContent(record);
            info.bg = ActivityUtil.GetIconMini(t);
            
            list.Add(info);
        }

        return list;
    }

    public DailyActivityVo GetActivity(string id)
    {
        foreach (DailyActivityVo record in m_activityList)
        {
            if (record.id == id)
            {
                return record;
            }
        }

        return null;
    }
    
    /// <summary>
    /// Returns 0 when the id is missing, so a caller cannot tell a missing id from the first entry.
    /// </summary>
    public int GetIndex(string id)
    {
        for(int i=0; i<m_activityList.Count; i++)
        {
            DailyActivityVo record = m_activityList[i];
            if (record.id == id)
            {
                return i;
            }
        }

        return 0;
    }

    public void SendActivityDetail(string id)
    {
        DailyActivityVo activity = GetActivity(id);
        // An unknown id sends no request.
        if (activity == null)
        {
            return;
        }
        
        DailyActivityDetailReq req = new DailyActivityDetailReq();
        req.id = id;
        
        enActivity t = (enActivity)(int.Parse(activity.typeId));
        enActivityDatail datail = ActivityUtil.GetDatailType(t);
        // Only these four detail kinds send a request. Any other kind sends nothing.
        if (datail == enActivityDatail.enRank)
        {
            // All four branches use the same "eventDetail" route. Only the response type and the
            // notification name differ.
            NetHelper.Instance.Send<DailyActivityRankDatailRes>(enServerType.Hall, "eventDetail", req, res =>
            {
                // The record is saved before the notification goes out, so listeners that read the
                // proxy see the updated activity.
                SetActivityInfo(res.result.info);
                
                AppFacade.Instance.SendNotification("view_activity_rank_update_role_rank", res);
            });
        }
        else if (datail == enActivityDatail.enNormal)
        {
            NetHelper.Instance.Send<DailyActivityNormalDatailRes>(enServerType.Hall, "eventDetail", req, res =>
            {
                SetActivityInfo(res.result.info);
                AppFacade.Instance.SendNotification("view_daily_detail_update_normal", res);
            });
        }
        else if (datail == enActivityDatail.enPersion)
        {
            NetHelper.Instance.Send<DailyActivityPersionDatailRes>(enServerType.Hall, "eventDetail", req, res =>
            {
                SetActivityInfo(res.result.info);
                AppFacade.Instance.SendNotification("view_daily_detail_update_persion", res);
            });
        }
        else if (datail == enActivityDatail.enGuildRank)
        {
            NetHelper.Instance.Send<DailyActivityGuildRankDatailRes>(enServerType.Hall, "eventDetail", req, res =>
            {
                SetActivityInfo(res.result.info);
                AppFacade.Instance.SendNotification("view_daily_detail_update_guild_rank", res);
            });
        }
    }
}
