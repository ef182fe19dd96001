/*
 * Two flags for the play and pass buttons, stored as plain auto-properties with no logic.
 */
using UnityEngine;

///
/// 遊戲功能按鈕控制器
/// 
public class GameBtnCtrl
{
    /// <summary>
    /// 主動出牌按鈕
    /// </summary>
    public bool play
    {
        get;
        set;
    }

    /// <summary>
    /// 出牌 or 解鎖 按鈕
    /// </summary>
    public bool pass
    {
        get;
        set;
    }
}
