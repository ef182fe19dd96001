using System;
using UnityEngine;
/// <summary>
/// <user>
/// </summary>
[System.Serializable]
public class UserEnterInviteCodeRes
{
    public UserEnterInviteCodeRes() { }
    //message:user
}
