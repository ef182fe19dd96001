using System;
using System.Collections.Generic;

/// <summary>
/// Rank list rewards, keyed "rank_{id}" with the enRankTab numbers.
/// </summary>
[Serializable]
public class RankBaseCfgVo
{
    public Dictionary<string, RankCfgVo> list { get; set; }

    /// <summary>
    /// The reward of the bracket with min <= rank <= max, or null when there is none.
    /// </summary>
    public List<RewardCfgVo> GetReward(enRankTab tab, int rank)
    {
        RankCfgVo vo;
        if (!list.TryGetValue(string.Format("rank_{0}", (int)tab), out vo))
        {
            return null;
        }
        foreach (RewardRankCfgVo bracket in vo.reward_rank)
        {
            if (rank >= bracket.min && rank <= bracket.max)
            {
                return bracket.reward;
            }
        }
        return null;
    }
}
