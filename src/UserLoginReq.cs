/// <summary>
/// Login request with one token string, set through its property.
/// </summary>
public class UserLoginReq
{
    public UserLoginReq() { }

    public string token { get; set; }

}
