/// <summary>
/// Account data types. SdkUser pairs a flag with a TouchUser and a GoogleGameUser. TouchUser keeps
/// uid, name, token, accessToken and googleId strings. GoogleGameUser keeps network, playerId,
/// playerName, playerAvaterUrl and playerToken.
/// </summary>
public class SdkUser
{
	public SdkUser()
	{
	}

	public bool flag {
		get;
		set;
	}

	public TouchUser touchUser
	{
		get;
		set;
	}

	public GoogleGameUser googleUser
	{
		get;
		set;
	}
}

public class TouchUser
{
	public TouchUser ()
	{

	}
    
	public string uid
	{
		get;
		set;
	}

	public string name
	{
		get;
		set;
	}

	public string token
	{
		get;
		set;
	}

	public string accessToken
	{
		get;
		set;
	}

	public string googleId
	{
		get;
		set;
	}
}


public class GoogleGameUser
{
	public GoogleGameUser ()
	{
	}

	public string network
	{
		get;
		set;
	}

	public string playerId
	{
		get;
		set;
	}
		
	public string playerName
	{
		get;
		set;
	}

	public string playerAvaterUrl
	{
		get;
		set;
	}
		
	public string playerToken
	{
		get;
		set;
	}
}
