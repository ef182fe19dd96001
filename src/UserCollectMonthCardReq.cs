/*
 * Serializable request with no fields, only a default constructor.
 */
using System;
using UnityEngine;
/// <summary>
/// <amount>
/// </summary>
[System.Serializable]
public class UserCollectMonthCardReq
{
    public UserCollectMonthCardReq() { }
}
