/*
 * Wraps a StickerInfoResult in its result property and holds no logic.
 */
using UnityEngine;

public class StickerInfoRes {
    public StickerInfoRes()
    {
    }

    public StickerInfoResult result { get; set; }
}
