/*
 * Pushes the stored user's gem and coin counts into a view's top bar, and does nothing if the user
 * proxy is not registered.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIUtil
{
    public static void UpdateTopCurrency(UIView view)
    {
        UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        if (userProxy != null)
        {
            UserResResult userInfo = userProxy.UserInfo;
            view.SetTopCurrency(userInfo.gem, userInfo.coin);
        }
    }
}
