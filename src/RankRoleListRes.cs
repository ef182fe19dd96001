using System;
using System.Collections.Generic;

[Serializable]
public class RankRoleListRes
{
    /**
     * @filed:RankRoleListResult result 请求结果
     */
    public RankRoleListResult result { get; set; }
}

[Serializable]
public class RankRoleListResult
{
    /**
     * @field:List排行榜
     * */
    public List<RankRoleVo> list { get; set; }

    /**
     * @field:MyRankData 自己
     * */
    public MyRankData myRankData { get; set; }
}

[Serializable]
public class MyRankData
{
    /**
     * @filed:Integer 排行榜id
     * @access: public 
     */
    public int rankId { get; set; }

    /**
     * @filed:String 角色uid
     * @access: public 
     */
    public string roleId { get; set; }

    /**
     * @filed:Integer 排名指标值
     * @access: public 
     */
    public int value { get; set; }

    /**
     * @filed:Integer 上次排名
     * @access: public 
     */
    public int lastRank { get; set; }

    /**
     * @filed:Integer 当前排名
     * @access: public 
     */
    public int rank { get; set; }
}

/// <summary>
/// 玩家排名数据
/// </summary>
[Serializable]
public class RankRoleVo
{
    /**
     * @filed:Integer 排行榜id
     * @access: public 
     */
    public int rankId { get; set; }

    /**
     * @filed:String 角色uid
     * @access: public 
     */
    public string roleId { get; set; }

    /**
     * @filed:Integer 排名指标值
     * @access: public 
     */
    public int value { get; set; }

    /**
     * @filed:Integer 上次排名
     * @access: public 
     */
    public int lastRank { get; set; }

    /**
     * @filed:Integer 当前排名
     * @access: public 
     */
    public int rank { get; set; }

    /**
     * @filed:BriefUserInfoVo profile 玩家信息
     * @access: public 
     */
    public BriefUserInfoVo profile { get; set; }
}
