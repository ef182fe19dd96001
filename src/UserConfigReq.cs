/*
 * An empty config request and its response, whose result wraps a single ConfigVo; all three types
 * are serializable.
 */
using System;
[System.Serializable]
public class UserConfigReq
{
    public UserConfigReq() { }
}

[System.Serializable]
public class UserConfigRes
{
    public UserConfigRes() { }
    public UserConfigResResult result { get; set; }
}

[System.Serializable]
public class UserConfigResResult
{
    public UserConfigResResult() { }
    public ConfigVo config { get; set; }
}
