using System;

/// <summary>
/// <VipGift>
/// </summary>
[System.Serializable]
public class VipGiftRes
{
    public VipGiftRes() { }
}
