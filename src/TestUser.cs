/// <summary>
/// The Class Test User is for development purposes & testing
/// </summary>
public class TestUser {
    /// <summary>The account picked in the account list; null: the fixed sample user.</summary>
    public static AccountsVo Account;

    /// <summary>Initializes a new instance of the <see cref="TestUser"/> class.</summary>
    public TestUser(){
    }

    /// <summary>
    /// Every call builds a new login record with fixed values (or the picked account's uid and
    /// access token), so a caller may edit the result
    /// without affecting later calls.
    /// </summary>
    public static SdkLoginInfo GetUser(){
		// sample LoginModuleBase.SdkLoginInfo recieved from sdk
		SdkLoginInfo loginInfo = new SdkLoginInfo();
		TouchUser user = new TouchUser();

		user.uid = "382052";
		user.name = "Player";
		user.token = "YOUR_TOKEN_HERE";
		user.accessToken = "YOUR_ACCESS_TOKEN_HERE";
		if (Account != null)
		{
			user.uid = Account.uid;
			user.accessToken = Account.access_token;
		}
		user.googleId = string.Empty;
		loginInfo.touchUser = user;
		loginInfo.deviceId = "POSTMAN";
		loginInfo.versionCode = "devVersionCode";
		loginInfo.versionName = "devVersionName";
		// Records the version name as the resource version, a side effect on settings that happens
		// on every call.
		SettingUtil.SetResVer(loginInfo.versionName);
		return loginInfo;
    }
}
