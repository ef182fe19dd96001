using System;
using UnityEngine;
/// <summary>
/// <user>
/// </summary>
[System.Serializable]
public class UserUpdateCountryRes
{
    public UserUpdateCountryRes() { }
    //message:user
}
