using System;
using System.Collections.Generic;

/// <summary>
/// The daily sign-in rewards, keyed "day_{day}" in day order.
/// </summary>
[Serializable]
public class SignInBaseCfgVo
{
    public Dictionary<string, SignInCfgVo> list { get; set; }
}
