using System;
using System.Collections.Generic;

/// <summary>
/// The server-wide events, keyed by their type id ("1", "2" ... as in enActivity), and the rank
/// rewards of the player and guild rank events.
/// </summary>
[Serializable]
public class EventBaseCfgVo
{
    public Dictionary<string, EventCfgVo> list { get; set; }
    public EventRankRewardCfgVo rank_reward { get; set; }
    public EventRankRewardCfgVo guild_rank_reward { get; set; }

    public EventCfgVo GetEvent(string typeId)
    {
        EventCfgVo vo;
        list.TryGetValue(typeId, out vo);
        return vo;
    }
}
