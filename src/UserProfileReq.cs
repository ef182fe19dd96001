/*
 * Serializable request that names a user by integer uid.
 */
using System;
using UnityEngine;
/// <summary>
/// <uid>
/// </summary>
[System.Serializable]
public class UserProfileReq
{
    public UserProfileReq() { }
    public int uid { get; set; }
}
