using System;
using System.Collections.Generic;
/// <summary>
/// <user>
/// </summary>
[System.Serializable]
public class UserRes
{
    public UserRes() { }

    public UserResResult result { get; set; }
}
public class UserResResult
{
    public UserResResult() { }
    public int uid { get; set; }//uint32 uint32
    public string name { get; set; }//string string
    public int avatar { get; set; }//int32 int32
    public int title { get; set; }//uint32 uint32
    public int exp { get; set; }//uint32
    public int level { get; set; }//uint32
    public int gem { get; set; }//uint32
    public int coin { get; set; }//uint32
    public int giftPoint { get; set; }//uint32
    public int vip { get; set; }//uint32
    public int vipGift { get; set; }//uint32
    public int totalPurchaseGem { get; set; }//uint32
    public string inviteCode { get; set; }//string string
    public int invitedDateline { get; set; }//uint32
    public int monthCardEndDateline { get; set; }//uint32
    public int monthCardCollectDateline { get; set; }//uint32
    public string country { get; set; }//string string
    public int registerDateline { get; set; }//uint32
    public int lastDateline { get; set; }//uint32
    public List<AvailableTitleVo> availableTitle { get; set; }
    public GameStatVo gameStat { get; set; }
    public BuffVo buff { get; set; }
    public int todayBankruptcyAidCount { get; set; }
    public bool inGame { get; set; }//bool bool
    public string currentGameHost { get; set; }//string string
    public bool useHighLevelAiAuto { get; set; }//bool bool
    public List<BagItemVo> items { get; set; }
}

[System.Serializable]
public class BriefUserInfoVo
{
    public BriefUserInfoVo() { }
    public int uid { get; set; }//uint32
    public string name { get; set; }//string
    public int avatar { get; set; }//int32
    public int title { get; set; }//uint32
    public int exp { get; set; }//uint32
    public int level { get; set; }//uint32
    public int coin { get; set; }//uint32
    public int giftPoint { get; set; }//uint32
    public int vip { get; set; }//uint32
    public string country { get; set; }//string
    public int lastDateline { get; set; }//uint32
    public GameStatVo gameStat{ get; set;}
}

public class UserImportantInfoVo
{
    public UserImportantInfoVo() { }

    public int exp { get; set; }//uint32
    public int level { get; set; }//uint32
    public int coin { get; set; }//uint32
    public int gem { get; set; }//uint32
    public List<AvailableTitleVo> availableTitle { get; set; }
    public List<BagItemVo> items { get; set; }
}

[System.Serializable]
public class UserImportantInfoRes
{
    public UserImportantInfoRes() { }
    public UserImportantInfoVo result{ get; set; }
}


/// <summary>
/// <available_title>
/// </summary>
[System.Serializable]
public class AvailableTitleVo
{
    public AvailableTitleVo() { }
    public int title { get; set; }//uint32
    public int expireDateline { get; set; }//uint32
}

/// <summary>
/// <game_stat>
/// </summary>
[System.Serializable]
public class GameStatVo
{
    public GameStatVo() { }
    public int playCount { get; set; }//uint32
    public int winCount { get; set; }//uint32
    public int loseCount { get; set; }//uint32
    public int drawCount { get; set; }//uint32
    public int disconnectCount { get; set; }//uint32
    public int winStreak { get; set; }//uint32
    public int last100WinRate { get; set; }//uint32
}

/// <summary>
/// <buff>
/// </summary>
[System.Serializable]
public class BuffVo
{
    public BuffVo() { }
    public int doubleExp { get; set; }//uint32
    public int countCard { get; set; }//uint32
    public int historyRecord { get; set; }//uint32
    public int highLevelAiAuto { get; set; }//uint32
    public int highLevelAiTips { get; set; }//uint32
}
