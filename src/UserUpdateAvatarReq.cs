/*
 * Serializable request carrying the chosen avatar as an integer id.
 */
using System;
using UnityEngine;
/// <summary>
/// <amount>
/// </summary>
[System.Serializable]
public class UserUpdateAvatarReq
{
    public UserUpdateAvatarReq() { }
    public int avatar { get; set; }

}
