/*
 * Keeps the player's achievement progress keyed by numeric id and runs the two achievement server
 * calls. SendAchievementInfo fetches every achievement, OnRecv replaces the stored dictionary, and
 * "view_task_set_data" then asks TaskMediator to redraw. SendAchievementReward claims one
 * achievement; its callback refreshes user info, raises the stored level, queues a delayed reward
 * tip, and notifies the task view and the tips counter. AchievementRewardableNum counts
 * achievements whose current level target has been met, comparing stored progress with the
 * config's per-level values.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DG.Tweening;
using UnityEngine;

public class AchievementProxy : Proxy, IProxy
{
    public static string NAME = "AchievementProxy";

    /// <summary>
    /// GetAchievements hands out this same dictionary and SetAchievementLevel changes the stored
    /// records in place, so readers see level changes without a reload.
    /// </summary>
    private Dictionary<int, AchievemenInfoVo> m_achievement = new Dictionary<int, AchievemenInfoVo>();

    public AchievementProxy() : base(NAME)
    {

    }

    public Dictionary<int, AchievemenInfoVo> GetAchievements()
    {
        return m_achievement;
    }

    /// <summary>
    /// Returns null when the id is not in the loaded data; otherwise the change is made on the
    /// record the dictionary holds.
    /// </summary>
    public AchievemenInfoVo SetAchievementLevel(int achievementId, int level)
    {
        if(m_achievement.ContainsKey(achievementId))
        {
            m_achievement[achievementId].level = level;
            return m_achievement[achievementId];
        }

        return null;
    }

    public void OnRecv(AchievementInfoRes res)
    {
        // Cleared first so ids absent from the new response do not linger.
        m_achievement.Clear();

        Dictionary<string,AchievemenInfoVo> dict = res.result.status;

        // The first run of digits in a key is the id, so "achievement_11" gives 11; a key with no
        // digits leaves match.Value empty and int.Parse throws, and two keys yielding the same
        // number make Add throw.
        string pattern = @"[\d]+";

        foreach(var item in dict)
        {
            Match match = Regex.Match(item.Key, pattern);
            int achievementId = int.Parse(match.Value);

            m_achievement.Add(achievementId, item.Value);
        }
    }

    public void SendAchievementInfo()
    {
        // The info request sends no body.
        AchievementInfoRes param = null;

        NetHelper.Instance.Send<AchievementInfoRes>(enServerType.Hall,
           "achievementInfo", param, delegate (AchievementInfoRes res)
           {
               this.OnRecv(res);

               AppFacade.Instance.SendNotification("view_task_set_data");
           });
    }

    public void SendAchievementReward(int achievementId)
    {
        AchievementRewardReq param = new AchievementRewardReq();
        param.id = achievementId;

        NetHelper.Instance.Send<AchievementRewardRes>(enServerType.Hall,
            "achievementReward", param, delegate (AchievementRewardRes res)
            {
                UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
                userProxy.SendMeImportantInfo();

                // The local level becomes the returned level plus one, e.g. a returned 2 is stored
                // as 3; vo is null if the id was never loaded.
                AchievemenInfoVo vo = SetAchievementLevel(achievementId, res.result.level + 1);

                string strReward = string.Empty;
                strReward += ItemUtil.GetRewardTips(res.result.reward);

                strReward = string.Format(StringUtil.GetI18nText("txt_reward_obtain_tips"), strReward);

                // The tip appears after an empty 2-second tween sequence, while the notifications
                // below fire at once.
                Sequence s = DOTween.Sequence();
                s.PrependInterval(2f);
                s.OnComplete(() =>
                {
                    TipsNoticeView.getInstance.ShowTips(strReward);
                });

                // TaskMediator casts the body to exactly this KeyValuePair type.
                var content = new KeyValuePair<int, AchievemenInfoVo>(achievementId, vo);
                AppFacade.Instance.SendNotification("view_task_achievement_update", content);
                AppFacade.Instance.SendNotification("ui_view_task_tips_num");
            });
    }

    /// <summary>
    /// Counts claimable achievements; ids missing from config or lacking level info are logged and
    /// skipped.
    /// </summary>
    public int AchievementRewardableNum()
    {
        int num = 0;
        ConfigProxy configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        AchievementBaseCfgVo cfg = configProxy.Cfg.Achievement;

        foreach(KeyValuePair<int,AchievemenInfoVo> item in m_achievement)
        {
            int achievementId = item.Key;
            AchievemenInfoVo achievementInfo = item.Value;

            AchievementCfgVo achievementVo = cfg.GetAchievement(achievementId);
            if(achievementVo==null)
            {
                Debug.LogFormat("Achievement Error, achievement_id = {0}", achievementId);
                continue;
            }

            // An achievement at or beyond its max level has nothing left to claim.
            if(achievementInfo.level >= achievementVo.max_level)
            {
                continue;
            }

            // Progress and target are both read at the current level, e.g. level 2 compares
            // level_2 with the config value for level 2.
            int curVal = achievementInfo.GetLevelValue(achievementInfo.level);
            AchievementLevelCfgVo achievementLevelVo = achievementVo.GetLevelInfo(achievementInfo.level);

            if(achievementLevelVo==null)
            {
                Debug.LogFormat("Achievement Error, achievement_id = {0} achievement_level = {1}", achievementId, achievementInfo.level);
                continue;
            }

            int destVal = achievementLevelVo.value;

            if(curVal>=destVal)
            {
                num++;
            }
        }

        return num;
    }
}
