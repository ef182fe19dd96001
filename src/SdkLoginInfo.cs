/*
 * Groups a TouchUser with the device id and the version name and version code strings.
 */
using UnityEngine;

public class SdkLoginInfo
{
	public SdkLoginInfo ()
	{
	}
	public TouchUser touchUser {
		get;
		set;
	}

	public string deviceId {
		get;
		set;
	}

	public string versionName {
		get;
		set;
	}

	public string versionCode {
		get;
		set;
	}
}
