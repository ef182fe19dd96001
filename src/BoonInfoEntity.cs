/*
 * Request and response shapes for the login, online, month card and CD key reward exchanges. Most
 * responses wrap their payload in a result property. Times and offsets are plain ints.
 */
using System.Collections.Generic;

public class LoginRewardVo
{
    public int id { get; set; }
    /// <summary>
    /// BoonMediator subtracts userTimeZoneOffset from startDateline and endDateline before
    /// converting them to local time.
    /// </summary>
    public int startDateline { get; set; }
    public int endDateline { get; set; }
    public List<RewardVo> reward { get; set; }
}

public class LoginInfoResult
{
    public LoginRewardVo nextReward { get; set; }
    public int userTimeZoneOffset { get; set; }
    public int userTimeAtServer { get; set; }
}

public class LoginInfoRes
{
    public LoginInfoResult result { get; set; }
}

public class LoginRewardReq
{
    public int id { get; set; }
}

public class LoginRewardResult
{
    public List<RewardVo> reward { get; set; }
    public LoginRewardVo nextReward { get; set; }
}

public class LoginRewardRes
{
    public LoginRewardResult result { get; set; }
}

public class OnlineInfoResult
{
    public int level { get; set; }
}

public class OnlineInfoRes
{
    public OnlineInfoResult result { get; set; }
}

public class OnlineRewardReq
{
    public int level { get; set; }
}


public class OnlineRewardRes
{
    /// <summary>
    /// The online reward response reuses ItemRewardRes rather than a list of RewardVo.
    /// </summary>
    public ItemRewardRes result { get; set; }
}

public class MonthCardRewardRes
{
    public List<RewardVo> result { get; set; }
}

public class CDKeyRewardReq
{
    public string code { get; set; }
}

public class CDKeyRewardRes
{
    public List<RewardVo> result { get; set; }
}
