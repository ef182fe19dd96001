using System;

/// <summary>
/// http 请求返回载荷
/// </summary>
/// <typeparam name="T"></typeparam>
[Serializable]
public class HttpBaseResPayload<T>
{
    /// <summary>
    /// 业务数据
    /// </summary>
    public T Data { get; set; }
}
