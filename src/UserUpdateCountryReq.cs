/*
 * Serializable request carrying the new country as a string value.
 */
using System;
using UnityEngine;
/// <summary>
/// <amount>
/// </summary>
[System.Serializable]
public class UserUpdateCountryReq
{
    public UserUpdateCountryReq() { }
    //message:country
    public string country { get; set; }
}
