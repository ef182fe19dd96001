/*
 * Static sign-in helpers: MAX_DAY is the day from which a slot counts as the bonus slot, and
 * GetVipLeve reads the VIP level from UserProxy, giving 0 when no UserProxy is registered.
 */
using UnityEngine;

public class SignInUtil
{
    public static int MAX_DAY = 10000;

    /// <summary>
    /// 获得vip等级，没有vip信息则认为vip等级为0
    /// </summary>
    /// <returns></returns>
    public static int GetVipLeve()
    {
        var userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        if (userProxy != null)
        {
            return userProxy.UserInfo.vip;
        }
        return 0;
    }
}
