/// <summary>
/// Error data
/// </summary>
public class ErrorData
{
    /// <summary>
    /// 封禁时间
    /// </summary>
    public int ttl { get; set; }
}
