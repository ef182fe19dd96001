/*
 * Holds an int sticker value and StickerInfoVo entries keyed by string.
 */
using UnityEngine;

public class StickerInfoResult {

    public StickerInfoResult()
    {
    }

    public int sticker { get; set; }
    public System.Collections.Generic.Dictionary<string, StickerInfoVo> list { get; set; }
}
