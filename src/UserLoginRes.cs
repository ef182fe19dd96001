/// <summary>
/// Login response holding a single token string property.
/// </summary>
public class UserLoginRes
{
    public UserLoginRes() { }
  
    public string token { get; set; }
}
