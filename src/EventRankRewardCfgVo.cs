using System;
using System.Collections.Generic;

/// <summary>
/// Rank event rewards by rank bracket, one table for weekdays and one for weekends.
/// </summary>
[Serializable]
public class EventRankRewardCfgVo
{
    public List<EventRewardCfg> weekday { get; set; }
    public List<EventRewardCfg> weekend { get; set; }

    public List<RewardCfgVo> GetWeekdayReward(int rank)
    {
        return GetReward(weekday, rank);
    }

    public List<RewardCfgVo> GetWeekendReward(int rank)
    {
        return GetReward(weekend, rank);
    }

    /// <summary>
    /// The reward of the bracket with min <= rank <= max, or null when no bracket holds the rank.
    /// </summary>
    private List<RewardCfgVo> GetReward(List<EventRewardCfg> brackets, int rank)
    {
        foreach (EventRewardCfg bracket in brackets)
        {
            if (rank >= bracket.min && rank <= bracket.max)
            {
                return bracket.reward;
            }
        }
        return null;
    }
}
