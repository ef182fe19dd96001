/*
 * Shapes of the reward data received from the server. ObjectUtil maps single rewards and reward
 * lists between RewardVo and RewardCfgVo, one field at a time.
 */
using System.Collections.Generic;
using PureMVC.Patterns;

public class RewardVo
{
    public string type { get; set; }//reward typeId 
    public int typeId { get; set; }
    public int quantity { get; set; }
}

public class CommonRewardVo
{
    public int coin { get; set; }
    public int gem { get; set; }
    public List<RewardVo> reward { get; set; }
}

public class CommonRewarRes
{
    public CommonRewardVo result { get; set; }
}

public class ObjectUtil {

    public static RewardCfgVo RewardVo2RewardCfgVo(RewardVo vo)
    {
        // Copies the three fields into a new object on each call. Only the id's name changes, from
        // typeId to type_id.
        return new RewardCfgVo { type = vo.type, type_id = vo.typeId, quantity = vo.quantity};
    }

    public static RewardVo RewardCfgVo2RewardVo(RewardCfgVo cfg)
    {
        return new RewardVo { type = cfg.type, typeId = cfg.type_id, quantity = cfg.quantity };
    }

    /// <summary>
    /// The list overloads build a new list in the same order, with one converted element per input.
    /// An empty input gives an empty list.
    /// </summary>
    public static List<RewardCfgVo> RewardVo2RewardCfgVo(List<RewardVo> vos)
    {
        List<RewardCfgVo> cfgs = new List<RewardCfgVo>();
        foreach(RewardVo vo in vos)
        {
            cfgs.Add(RewardVo2RewardCfgVo(vo));
        }
        return cfgs;
    }

    public static List<RewardVo> RewardCfgVo2RewardVo(List<RewardCfgVo> cfgs)
    {
        List<RewardVo> vos = new List<RewardVo>();
        foreach (RewardCfgVo cfg in cfgs)
        {
            vos.Add(RewardCfgVo2RewardVo(cfg));
        }
        return vos;
    }

}
