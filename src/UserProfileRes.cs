using System;
using UnityEngine;
/// <summary>
/// <user>
/// </summary>
[System.Serializable]
public class UserProfileRes
{
    public UserProfileRes() { }
    //message:user
}
