/*
 * Plain data shapes for guild requests and replies. Each Req class holds the fields sent for one
 * guild action, most of them keyed by the gid that GuildCreateResult returns, and the matching Res
 * class holds the reply, usually under a result property or as a single int. GuildMemberVo is the
 * record the member manager turns into list rows, and its role ends up compared against GuildConst
 * values to choose buttons.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One guild's summary; it is the result of GuildInfoRes and the element type of both
/// recommendation and name-search replies, with the leader's brief profile nested in leaderProfile.
/// </summary>
public class GuildInfoProfile
{
    public int gid { set; get; }
    public string name { set; get; }
    public string introduction { set; get; }
    public int rank { set; get; }
    public int level { set; get; }
    public int guildCoin { set; get; }
    public int population { set; get; }
    public string country { set; get; }
    public int createDateline { set; get; }
    public string leaderUid { set; get; }
    public BriefUserInfoVo leaderProfile { set; get; }
}


[Serializable]
public class GuildUserInfoReq
{


}

[Serializable]
public class GuildUserInfoRes
{

    /// <summary>
    /// The player's guild standing arrives nested under result.
    /// </summary>
    public GuildUserInfoResult result { set; get; }
}

[Serializable]
public class GuildUserInfoResult
{
    public int gid { set; get; }
    public string role { set; get; }
    public int contribution { set; get; }
    public int totalContribution { set; get; }
    public int joinDateline { set; get; }
    public List<BriefUserInfoVo> requestedGuilds { set; get; }

    /// <summary>
    /// 兑换次數
    /// </summary>
    public int exchangeCount { set; get; }
}



#region 創建公會
[Serializable]
public class GuildCreateReq
{
    /// <summary>
    /// 公會名字
    /// </summary>
    public string name { set; get; }

}

[Serializable]
public class GuildCreateRes
{

    public GuildCreateResult result { set; get; }
}

[Serializable]
public class GuildCreateResult
{
    /// <summary>
    /// 扣除的宝石数量
    /// </summary>
    public int usedGem { set; get; }

    /// <summary>
    /// 公会的编号用于以后的操作中标识公会
    /// </summary>
    public int gid { set; get; }


}

#endregion

#region 公會信息
/// <summary>
/// 公會信息
/// </summary>
[Serializable]
public class GuildInfoReq
{
    /// <summary>
    /// Info, member, history and most other requests name the guild only by this gid.
    /// </summary>
    public int gid { set; get; }
}
[Serializable]
public class GuildInfoRes
{
    public GuildInfoProfile result { set; get; }
}
#endregion

#region 公會成員
[Serializable]
public class GuildMembersReq
{
    public int gid { set; get; }
  
}
[Serializable]
public class GuildMembersRes
{
    /// <summary>
    /// The reply is a bare list of members; GuildMembersResult is not used for it.
    /// </summary>
    public List<GuildMemberVo> result { set; get; }
}

[Serializable]
public class GuildMembersResult
{
  
}


/// <summary>
/// Maps onto GuildMemberItemView: uid to Uid, role to Position, totalContribution to
/// Contribution_Coin, and profile's name, country, avatar, level and lastDateline to the matching
/// row fields; contribution is not shown in rows.
/// </summary>
public class GuildMemberVo
{
   
    /// <summary>
    /// 玩家用户编号
    /// </summary>
    public string uid { set; get;}

    /// <summary>
    /// 玩家在公会中的角色头衔
    /// </summary>
    public string role { set; get;}

    /// <summary>
    /// 具体见数据库所标描述
    /// </summary>
    public int contribution { set; get;}

    /// <summary>
    /// 代表玩家加入公会后的股市并不会改变，玩家改建公会股市会被清空
    /// </summary>
    public int totalContribution { set; get;}

    /// <summary>
    /// Must be non-null for the member manager, which reads its fields without a check.
    /// </summary>
    public BriefUserInfoVo profile { set; get; }
}
#endregion

#region 公會信息
/// <summary>
/// 公會信息
/// </summary>
[Serializable]
public class GuildHistoryReq
{
    public int gid { set; get; }
}
[Serializable]
public class GuildHistoryRes
{
    public List<GuildHistoryVo> result { set; get; }
}

/// <summary>
/// The three params are plain strings whose meaning depends on action, so readers interpret them
/// according to the action value.
/// </summary>
public class GuildHistoryVo
{

    /// <summary>
    /// 行为id
    /// </summary>
    public string action { set; get; }

    /// <summary>
    /// 具体见数据库所标描述
    /// </summary>
    public string param1 { set; get; }

    /// <summary>
    /// 具体见数据库所标描述
    /// </summary>
    public string param2 { set; get; }

    public string param3 { set; get; }

    /// <summary>
    /// 发生的时间，即：请求，或者回复，发生的时间
    /// </summary>
    public int dateline { set; get; }
}
#endregion

#region 公会搜索

/// <summary>
/// 随机搜索
/// </summary>
[Serializable]
public class GuildRecommendReq
{
    /// <summary>
    /// Recommendations are requested by country alone.
    /// </summary>
    public string country { set; get; }
}

[Serializable]
public class GuildRecommendRes
{

    public List<GuildInfoProfile> result { set; get; }
}

/// <summary>
/// 按名称推荐
/// </summary>
[Serializable]
public class GuildSearchByNameReq
{
    /// <summary>
    /// Name searches send only the name, with no gid.
    /// </summary>
    public string name { set; get; }
}
[Serializable]
public class GuildSearchByNameRes
{

    public List<GuildInfoProfile> result { set; get; }

}

[Serializable]
public class GuildSearchByNameResult
{
    
}

#endregion


#region 添加公會成員
/// <summary>
/// Joining needs only the target gid; the player is not named in the request.
/// </summary>
[Serializable]
public class GuildRequestReq
{
    /// <summary>
    ///  指定公会编号
    /// </summary>
    public int gid { set; get; }

  
}

[Serializable]
public class GuildRequestRes
{
    /// <summary>
    /// The reply is a single int under the name GuildRequestResult rather than a nested object.
    /// </summary>
    public int GuildRequestResult { set;get;}
}

[Serializable]
public class GuildRequestResult
{
   
}



/// <summary>
/// 添加公会回复
/// </summary>
[Serializable]
public class GuildListRequestsReq
{
    public int gid { set; get; }
  
}
[Serializable]
public class GuildListRequestsRes
{
    public List<GuildRequestVo> result { set; get; }
}

/// <summary>
/// Its id pairs with GuildAnswerRequestReq.id, which answers that one request.
/// </summary>
[Serializable]
public class GuildRequestVo
{
    /// <summary>
    /// 插入行的编号，标识请求中的某人信息
    /// </summary>
    public int id { set; get; }

    /// <summary>
    /// 玩家编号
    /// </summary>
    public string uid { set; get; }

    /// <summary>
    /// 玩家请求加入的时间
    /// </summary>
    public int requestDateline { set; get; }

    public BriefUserInfoVo profile { set; get; }
}

/// <summary>
/// 权限内：回复是否允许进入公会
/// </summary>
[Serializable]
public class GuildAnswerRequestReq
{
    /// <summary>
    /// gid and id together select one pending join request, and answer carries the decision as a
    /// string.
    /// </summary>
    public int gid { set; get; }
    public int id { set; get; }
    public string answer { set; get; }
}
[Serializable]
public class GuildAnswerRequestRes
{
   
}



public class GuildAnswerRequestResult
{
}

#endregion


#region 修改公會信息
[Serializable]
public class GuildUpdateCountryReq
{
    public int gid { set; get; }
    /// <summary>
    /// Country and introduction each have their own update request.
    /// </summary>
    public string country { set; get; }
}
[Serializable]
public class GuildUpdateCountryRes
{
    public int GuildUpdateCountryResult { set; get; }
}

[Serializable]
public class GuildUpdateCountryResult
{
    
}


[Serializable]
public class GuildUpdateIntroductionReq
{
    public int gid { set; get; }
    public string introduction { set; get; }
}
[Serializable]
public class GuildUpdateIntroductionRes
{
    public int GuildUpdateIntroductionResult { set; get; }
}

[Serializable]
public class GuildUpdateIntroductionResult
{
   
}


#endregion

#region 踢出公會
[Serializable]
public class GuildKickReq
{
    public int gid { set; get; }
    /// <summary>
    /// uid selects the member to remove from guild gid.
    /// </summary>
    public string uid { set; get; }
}
[Serializable]
public class GuildKickRes
{
  
}

[Serializable]
public class GuildKickResult
{

}
#endregion

#region 退出公會
[Serializable]
public class GuildLeaveReq
{
    public int gid { set; get; }
}

[Serializable]
public class GuildLeaveRes
{
    public int GuildLeaveResult { set; get; }
}

[Serializable]
public class GuildLeaveResult
{
   
}
#endregion

#region 身份转换

[Serializable]
public class GuildChangeRoleReq
{
    public int gid { set; get; }
    public string uid { set; get; }
    /// <summary>
    /// role takes GuildConst role strings; member rows propose Coleader for promotion and Member
    /// for demotion.
    /// </summary>
    public string role { set; get; }
}
[Serializable]
public class GuildChangeRoleRes
{
    public int GuildChangeRoleResult { set; get;}
}

[Serializable]
public class GuildChangeRoleResult
{
   

}

#endregion

#region 解散公會
[Serializable]
public class GuildDismissReq
{
    /// <summary>
    /// Dismissal, like leaving and upgrading, sends only gid.
    /// </summary>
    public int gid { set; get; }
}

[Serializable]
public class GuildDismissRes
{
    public int GuildDismissResult { set;get;}
}

[Serializable]
public class GuildDismissResult
{
    
}
#endregion

#region 捐献积分

[Serializable]
public class GuildContributeReq
{
    public int gid { set; get; }
    public int package { set; get; }
}
[Serializable]
public class GuildContributeRes
{
    public int GuildContributeResult { set; get; }
}

[Serializable]
public class GuildContributeResult
{
   
}
#endregion

#region 兑换
[Serializable]
public class GuildExchangeRewardReq
{
    public int gid { set; get; }
}

/// <summary>
/// Exchange replies bundle the granted rewards with two counters, contribution and
/// remainExchangeCount, under result.
/// </summary>
[Serializable]
public class GuildExchangeRewardResult
{
    public List<RewardVo> reward { set; get; }
    public int contribution { set; get; }
    public int remainExchangeCount { set; get; }
}

[Serializable]
public class GuildExchangeRewardRes
{
    public GuildExchangeRewardResult result { set; get; }
}
#endregion

#region 公會升级
[Serializable]
public class GuildUpgradeReq
{
    public int gid { set; get; }
}

[Serializable]
public class GuildUpgradeRes
{
    public GuildUpgradeResult result { set; get; }
}

/// <summary>
/// Upgrade replies return level and guildCoin, the same names GuildInfoProfile uses.
/// </summary>
[Serializable]
public class GuildUpgradeResult
{
    public int level { set; get; }
    public int guildCoin { set; get; }
}
#endregion
