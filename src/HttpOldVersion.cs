/// <summary>
/// http 老包版本
/// </summary>
public class HttpOldVersion
{
    /// <summary>
    /// 包号
    /// </summary>
    public string package_id { get; set; }
}
