using System;
using UnityEngine;
/// <summary>
/// <user>
/// </summary>
[System.Serializable]
public class UserUpdateTitleRes
{
    public UserUpdateTitleRes() { }
    //message:user
}
