using System;
using System.Collections.Generic;

/// <summary>
/// Table settings and the match zones; zone_list is keyed "zone_{id}" with the enZoneId numbers.
/// </summary>
[Serializable]
public class GameCfgVo
{
    public RoomCfgVo room { get; set; }
    public Dictionary<string, ZoneCfgVo> zone_list { get; set; }

    public ZoneCfgVo GetZone(int id)
    {
        ZoneCfgVo vo;
        zone_list.TryGetValue(string.Format("zone_{0}", id), out vo);
        return vo;
    }
}
