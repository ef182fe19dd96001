using System;

[Serializable]
public class RankListReq
{
    /**
     * @filed:Integer id 类型 (1富豪榜 2胜利榜 3礼物榜 4公会榜)
     */
    public int id { get; set; }

    public RankListReq()
    {
    }
}
