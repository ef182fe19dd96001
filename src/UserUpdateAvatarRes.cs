using System;
using UnityEngine;
/// <summary>
/// <user>
/// </summary>
[System.Serializable]
public class UserUpdateAvatarRes
{
    public UserUpdateAvatarRes() { }
    //message:user
}
