/*
 * Serializable request carrying the entered invite code as an int.
 */
using System;
using UnityEngine;
/// <summary>
/// <uid>
/// </summary>
[System.Serializable]
public class UserEnterInviteCodeReq
{
    public UserEnterInviteCodeReq() { }
    public int code { get; set; }
}
