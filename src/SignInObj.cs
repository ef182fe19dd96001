/*
 * Request and response payloads for the two hall calls that SignInProxy makes. signInInfo returns
 * whether today is signed and which day comes next, and signInSignIn takes a day and returns that
 * day with its rewards.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SignInCfgCompleteRewardVo
{
}

[Serializable]
public class SignInInfoReq
{

}

[Serializable]
public class SignInInfoResult
{
    public SignInInfoResult()
    {

    }
    public bool signed { get; set; }    // 是否已经签到
    public int day { get; set; }        // 再签到的日子
}

[Serializable]
public class SignInInfoRes
{
    public SignInInfoRes()
    {

    }
    /// <summary>
    /// The payload sits under result, and SignInProxy reads res.result.
    /// </summary>
    public SignInInfoResult result { get; set; }
}

[Serializable]
public class SignInSignInReq
{
    public SignInSignInReq()
    {

    }
    public int day { get; set; }    // 签到的天数
}

[Serializable]
public class SignInSignInRes
{
    public SignInSignInRes()
    {

    }
    public SignInSignInResult result { get; set; }
}

public class SignInSignInResult
{
    public SignInSignInResult()
    {

    }
    public int day { get; set; }                // 签到的天数
    public List<RewardVo> reward { get; set; }  // 签到所获得的奖励
}
