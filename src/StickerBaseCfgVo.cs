using System;
using System.Collections.Generic;

/// <summary>
/// Sticker draw cost, the stickers keyed "sticker_{id}", and how many seconds of upgrade one gem
/// skips.
/// </summary>
[Serializable]
public class StickerBaseCfgVo
{
    public StickerDrawCostCfgVo cost { get; set; }
    public Dictionary<string, StickerCfgVo> list { get; set; }
    public int speed_up_per_gem { get; set; }
}
