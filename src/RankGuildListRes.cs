using System;
using System.Collections.Generic;


[Serializable]
public class RankGuildListRes
{
    /**
    * @filed:RankGuildListResult result 请求结果
    */
    public RankGuildListResult result { get; set; }
}

[Serializable]
public class RankGuildListResult
{
    /**
      * @field:List排行榜
      * */
    public List<RankGuildVo> list { get; set; }

    /**
     * @field:MyRankData 自己
     * */
    public MyRankData myRankData { get; set; }
}

public class RankGuildVo
{
    /**
      * @filed:Integer roleId
      * @access: public 
      */
    public int roleId { get; set; }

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
     * @filed:GuildInfoProfile profile 公会信息
     * @access: public 
     */
    public GuildInfoProfile profile { get; set; }
}
