/*
 * Stateless static helpers for the guild screens. Two methods turn a donation package into guild
 * coins or contribution, using integer arithmetic on config rates. GetActionDesc turns a guild
 * history action code into a rich-text line, and two methods look up a contribution package's icon
 * and name from the NativeCache singleton.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;
public class SocialUtil
{
    public static int MAX_FRIEND;

    /// <summary>
    /// 公会捐献游戏币
    /// </summary>
    /// <param name="package"></param>
    /// <param name="cfg"></param>
    /// <returns></returns>
    public static int GetContributionGuildCoin(GuildCfgContributionPackageVo package, GuildBaseCfgVo cfg)
    {
        // Gems are first turned into coins at vip_donate_1_gem_to_coin, then divided by
        // donate_coin_to_1_guild_coin; other packages are divided directly. Integer division
        // truncates: 5 gems at 100 with divisor 30 give 500/30 = 16, and 1000 coins give 33. A
        // zero divisor throws DivideByZeroException, and a large quantity times the rate can
        // overflow int.
        int c = 0;
        if (ItemUtil.IsGem(package.type, package.type_id))
        {
            c = package.quantity * cfg.vip_donate_1_gem_to_coin / cfg.donate_coin_to_1_guild_coin;
        }
        else
        {
            c = package.quantity / cfg.donate_coin_to_1_guild_coin;
        }
        return c;
    }

    /// <summary>
    /// 计算公会贡献值
    /// </summary>
    /// <param name="package"></param>
    /// <param name="cfg"></param>
    /// <returns></returns>
    public static int GetContributionValue(GuildCfgContributionPackageVo package, GuildBaseCfgVo cfg)
    {
        // Both branches divide by vip_donate_1_gem_to_coin. Worked through: 5 gems give 5*100/100
        // = 5, and 1000 of another type gives 1000/100 = 10. A zero rate throws
        // DivideByZeroException.
        int c = 0;
        if (ItemUtil.IsGem(package.type, package.type_id))
        {
            c = package.quantity * cfg.vip_donate_1_gem_to_coin / cfg.vip_donate_1_gem_to_coin;
        }
        else
        {
            c = package.quantity / cfg.vip_donate_1_gem_to_coin;
        }
        return c;
    }

    public static string GetActionDesc(string actoin, string param1, string param2, string param3)
    {
        // Unknown action codes return the empty string. Parameters fill the placeholders in order,
        // and the color tags are Unity rich-text markup.
        string actionDesc = string.Empty;

        switch (actoin)
        {
            case "create":
                actionDesc = string.Format("創建<color=#64f217>{0}</color>花費{1}{2}", param1, param2, param3);
                break;

            case "kick":
                actionDesc = string.Format("<color=#64f217>{0}</color>踢走{1}{2}", param1, param2, param3);
                break;

            case "leave":
                actionDesc = string.Format("<color=#64f217>{0}</color>離開{1}{2}", param1, param2, param3);
                break;

            case "promote":
                // The role codes coleader and member are swapped for display text. Any other value
                // is shown as given.
                if (param3 == "coleader")
                {
                    param3 = "副會長";
                }
                else if (param3 == "member")
                {
                    param3 = "成員";
                }
                actionDesc = string.Format("<color=#64f217>{0}</color>升職{1}為<color=#64f217>{2}</color>", param1, param2, param3);
                break;

            case "depromote":
                if (param3 == "coleader")
                {
                    param3 = "副會長";
                }
                else if (param3 == "member")
                {
                    param3 = "成員";
                }
                actionDesc = string.Format("<color=#64f217>{0}</color>降職{1}為<color=#64f217>{2}</color>", param1, param2, param3);
                break;

            case "join":
                actionDesc = string.Format("<color=#64f217>{0}</color>加入{1}<color=#64f217>{2}</color>", param1, param2, param3);
                break;

            case "contribute":
                actionDesc = string.Format("<color=#64f217>{0}</color>贡献公会资金{1}，获得贡献值<color=#64f217>{2}</color>", param1, param2, param3);
                break;

            case "upgrade":
                actionDesc = string.Format("公會升級到<color=#64f217>{0}</color>級{1}<color=#64f217>{2}</color>", param1, param2, param3);
                break;
            case "rank_reward":
                // param1 must be an integer timestamp string, or int.Parse throws FormatException.
                actionDesc = string.Format("<color=#64f217>{0}</color>工會排名第{1}名，獲得公會資金<color=#64f217>{2}</color>金幣", TimeUtil.Timestamp2MialTime(int.Parse(param1)), param2, param3);
                break;
        }

        return actionDesc;
    }

    /// <summary>
    /// 获取贡献项
    /// </summary>
    /// <param name="packageId"></param>
    /// <returns></returns>
    public static string GetGuildContributeIcon(int packageId)
    {
        // Delegates to the NativeCache singleton, keyed by package id.
        return Singleton<NativeCache>.Instance.GetGuildContributeIcon(packageId);
    }

    public static string GetGuildContributeTitle(int packageId)
    {
        return Singleton<NativeCache>.Instance.GetGuildContributeName(packageId);
    }


    public static int GetConstContributeValue(GuildUserInfoResult info)
    {
        // Adds i*value for i from 1 to 9, logging each running total, so it returns 1+2+...+9 =
        // 45.
        int num = 10;
        int totalValue = 0;
        int value = 1;
        for (int i = 1; i < num; i++)
        {
            totalValue += i * value;
            Debug.Log(totalValue);
        }
        return totalValue;
    }
}
