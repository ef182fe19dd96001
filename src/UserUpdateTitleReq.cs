/*
 * Serializable request carrying the chosen title as an integer.
 */
using System;
using UnityEngine;
/// <summary>
/// <amount>
/// </summary>
[System.Serializable]
public class UserUpdateTitleReq
{
    public UserUpdateTitleReq() { }
    public int title { get; set; }
}
