using System;
/// <summary>
/// <VipGift_RewardsVo>
/// </summary>
[System.Serializable]
public class VipGiftRewardReq
{
    public VipGiftRewardReq() { }
    //message:level
    public int level { get; set; }
}
