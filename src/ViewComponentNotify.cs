/*
 * Notification names that views and their mediators share, grouped by screen; each equals its
 * NotiConst value.
 */
public class ViewComponentNotify
{
    public class Boon
    {
        public const string SetData = NotiConst.VIEW_BOON_SET_DATA;
        public const string SetData_Sign = NotiConst.VIEW_BOON_SET_DATA_SIGN;
        public const string SetData_Login = NotiConst.VIEW_BOON_SET_DATA_LOGIN;
        public const string SetData_Online = NotiConst.VIEW_BOON_SET_DATA_ONLINE;
        public const string SetData_CDKey = NotiConst.VIEW_BOON_SET_DATA_CD_KEY;
        public const string RewardLogin = NotiConst.VIEW_BOON_REWARD_LOGIN;
        public const string RewardOnline = NotiConst.VIEW_BOON_REWARD_ONLINE;
        public const string RewardCDKey = NotiConst.VIEW_BOON_REWARD_CD_KEY;
    }

    public class Bankruptcy
    {
        public const string Init = NotiConst.VIEW_BANKRUPTCY_INIT;
    }
}
