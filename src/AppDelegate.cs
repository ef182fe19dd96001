/*
 * Shared enums for store tabs, servers, stickers, friends, UI layering, zones, ranks, items,
 * tasks, activities, card rules, chat, language, players and table state; they hold no logic.
 * Where members carry explicit values, those numbers are the ones stored or compared. Where they
 * don't, values follow declaration order from 0, so inserting a member renumbers everything after
 * it.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// StoreTabIndex and StoreTab number Vip differently, 3 and 2, so a value of one cannot be cast
/// into the other.
/// </summary>
public enum StoreTabIndex
{
    None = 0,
    Product = 1,
    Common = 2,
    Vip = 3             //Vip
}

public enum StoreTab
{
    Purchase = 0,       //购物
    Item = 1,           //道具 
    Vip = 2             //vip购买
}

public enum StoreActivityType
{
    Vip = 0,
    Double = 1,
    Activity = 2,
    MonthCard = 3
}

public enum enServerType
{
    None = 0,
    Hall = 1,
    Chat = 2,
    Game = 3,
    Lobby = 4,
}

public enum StickerOperationType
{
    None = 0,
    Unlock = 1,
    Uprade = 2,
    SpeedUprade = 3,
}

public enum StickerDrawType
{
    None = 0,
    Coin = 1,
    Gem = 2,
}

public enum StickerState
{
    None = 0,
    Set = 1,
    Upgrade = 2,
    UnOwner = 3,
    Owner = 4,
}

public enum FriendOperationType
{
    None = 0,
    List = 1,
    Add_Recommend = 2,
    Add_Search = 3,
    Del = 4,
    Del_Confim = 5,
    Del_Cancel = 6,
    Req = 7,
}

public enum UICollider
{
    None = 0,
    Normal = 1,
    WithBg = 2,
}

/// <summary>
/// None is 4 and declared last, so default(UIType) is Normal rather than None.
/// </summary>
public enum UIType
{
    Normal = 0,
    Fixed = 1,
    PopUp = 2,
    PopMsg = 3,
    None = 4,
}
public enum UIMode
{
    DoNothing = 0,
    HideOther = 1,
    NeedBack = 2,
    NoNeedBack = 3,
}

/// <summary>
/// enNone is 0, so the three zones are 1 to 3.
/// </summary>
public enum enZoneId
{
    enNone = 0,
    enFree = 1,  //新手
    enMaster = 2, //大师
    enPeak = 3, //巅峰
}

public enum enRankTab
{
    enRankTab_None = 0,
    enRankTab_Rich = 1,
    enRankTab_Win = 2,
    enRankTab_RP = 3,
    enRankTab_Guild = 4,
}

public enum enBagTab
{
    enBagTab_All = 0,
    enBagTab_Box = 1
}

public enum enActivityDatail
{
    enRank = 1,
    enGuildRank = 2,
    enNormal = 3,
    enPersion = 4
}

/// <summary>
/// Values are explicit and out of declaration order; DoubleExpCard is 9 though it is declared
/// third.
/// </summary>
public enum enItemType
{
    enItemType_RenameCard = 1,//改名卡
    enItemType_MonthCard = 2,
    enItemType_DoubleExpCard = 9,
    enItemType_Box = 3,
    enItemType_Normal = 4,
    enItemType_Gem = 5,
    enItemType_Coin = 6,
    enItemType_Other = 7,
    enItemType_Sell = 8,
}

/// <summary>
/// enQuality_Max equals the count of the four colors declared before it.
/// </summary>
public enum enQuality
{
    enQuality_White = 0,
    enQuality_Blue = 1,
    enQuality_Orange = 2,
    enQuality_Red = 3,
    enQuality_Max = 4,
}

public enum enMailTab
{
    enUnRead = 0,
    enRead = 1,
}

public enum enTaskTab
{
    enTaskTab_Task = 0,
    enTaskTab_Achievement = 1,
}

public enum enTaskStatus
{
    enFinished = 0,
    enUnfinished = 1,
    enLock = 2,
    enRewarded = 3,
}

/// <summary>
/// Starts at 1, so default(enActivity), which is 0, is not a named member.
/// </summary>
public enum enActivity
{
    enRank_WinningStreak = 1,
    enRank_Win = 2,
    enRank_Gem = 3,
    enRank_Exp = 4,
    enRank_Consume = 5,
    enRank_Gift = 6,
    enRank_Box = 7,
    enRank_Wanko = 8,
    enRank_Guild = 9,
    enStake = 10,
    enExp = 11,
    enRecharge = 12,
    enOnSale = 13,
    enRechargeAny = 14,
    enRechargeGem = 15,
    enConsumeGem = 16,
    enWinGem = 17,
    enWeeklyGem = 18,
    enFestival = 19
}

/// <summary>
/// No explicit values, so enOffline is 0 and therefore the default.
/// </summary>
public enum enSocketState
{
    enOffline,
    enConnected,
    enOnline
}

public enum enSignInItemState
{
    enSignIned,
    enEnable,
    enUnable
}

public enum NotiMsgType
{
    Chat,//聊天
    Sys,//走马灯
}
/// <summary>
/// Implicit values 0 to 7, so Pass is the default value.
/// </summary>
public enum enB2Rule
{
    Pass,
    Single,
    Pair,
    Three,
    Straight,
    Gourd,
    FourWithSingle,
    StraightFlush
}

public enum enB2CardType
{
    enNormal,
    enTop,
    enBomb
}

public enum enCountryUI
{
    enModifyUserCountry,
    enModifyGuildRecommend,
    enModifyGuildCountry
}

public enum enB2TableFunTab
{
    enRecordCard,
    enHistoryRecord,
    enAIAuto,
    enHighAIAuto,
    enSetting,
}

public enum enChatChannel
{
    Public = 0,
    Guild = 1,
}

/// <summary>
/// Starts at 1, so 0 names no color.
/// </summary>
public enum enColor
{
    enWhite = 1,
    enMaizeYellow = 2,
    enLightYellow = 3,
    enYellow = 4,
    enRed = 5,
    enGreen = 6,
    enBlue = 7,
    enOrange = 8,
    enGray = 9,
}

public enum enGameModel
{
    enSingleGame = 0,
    enOnlineGame = 1,
}

public enum enGuildTog
{
    None = 0,
    History = 1,
    Member = 2,
    AppleFor = 3,
}

/// <summary>
/// TimeUtil.GetLastTimeRoughDesc branches on Simplified, Traditional and English; Unknown matches
/// none of them and gets an empty string.
/// </summary>
public enum enLangulage
{
    Unknown = 0,
    Simplified = 1,
    Traditional = 2,
    English = 3,
}

public enum enPingState
{
    Delay_0_100 = 0,
    Delay_100_200 = 1,
    Delay_200_300 = 2,
    NotReachable = 3,
}

public enum enPlayerState
{
    None = 0,
    Read = 1,
    IsReady = 2,
    onLine = 3,
    OffLine = 4,
    TableWait = 5,
    TablePlaying = 6,
}

public enum enTableSite
{
    None = 0,
    Me = 1,
    Face = 2,
    Front = 3,
    Next = 4,
}

public enum enTableState
{
    None = 0,
    Ready = 1,
    Waiting = 2,
    RequestMove = 3,
    Playing = 4,
    RoundEnd = 5,
    AllEnd = 6,
    AllMoveNext = 7,
}
