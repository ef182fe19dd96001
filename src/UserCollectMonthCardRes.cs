using System;
using UnityEngine;
/// <summary>
/// <user>
/// </summary>
[System.Serializable]
public class UserCollectMonthCardRes
{
    public UserCollectMonthCardRes() { }
    //message:user
}
