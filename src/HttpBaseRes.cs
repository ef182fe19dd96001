using System;

/// <summary>
/// http请求
/// </summary>
[Serializable]
public class HttpBaseRes
{

    /// <summary>
    /// 载荷
    /// </summary>
    public string Payload { get; set; }

    /// <summary>
    /// 用来对请求进行辨识
    /// </summary>
    public string Code { get; set; }

    /// <summary>
    /// 客户端与服务器通讯的时间.秒
    /// </summary>
    public UInt32 Time { get; set; }

    /// <summary>
    /// 请求成功与否
    /// </summary>
    public bool Result { get; set; }

    /// <summary>
    /// hash校验码：服务器返回的载荷经过解码后的签名校验码
    /// </summary>
    public string Hash { get; set; }

}
