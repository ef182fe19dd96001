using System;
using System.Collections.Generic;

/// <summary>
/// The donation packages, keyed "package_{package}".
/// </summary>
[Serializable]
public class GuildContributionPackageBaseCfgVo
{
    public Dictionary<string, GuildCfgContributionPackageVo> list { get; set; }
}
