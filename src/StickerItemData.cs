/*
 * Pairs one sticker's info with its config so both travel as one argument.
 */
using UnityEngine;

public class StickerItemData {

    public StickerItemData(StickerInfoVo info,StickerCfgVo cfg)
    {
        InfoVo = info;
        CfgVo = cfg;
    }
    public StickerInfoVo InfoVo { get; set; }
    public StickerCfgVo CfgVo { get; set; }
}
