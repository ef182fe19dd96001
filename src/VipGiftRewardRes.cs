using System;
/// <summary>
/// <ItemRewardRes>
/// </summary>
[System.Serializable]
public class VipGiftRewardRes
{
    public VipGiftRewardRes() { }
    //message:result
    public ItemRewardRes result { get; set; }
}
