/// <summary>
/// Json.NET shape of the outdated-version error payload that NetworkManager reads.
/// </summary>
public class HttpOldVersionMessage
{
	public string message { get; set; }
	public HttpOldVersion data { get; set; }
}

public class HttpOldVersionData
{
	public HttpOldVersionMessage error_data { get; set; }
}
