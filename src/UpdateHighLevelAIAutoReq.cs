/*
 * Serializable request holding one integer use value.
 */
using System;
/// <summary>
/// <HighLevelAIAutoReq>
/// </summary>
[System.Serializable]
public class UpdateHighLevelAIAutoReq 
{
    public UpdateHighLevelAIAutoReq() { }
    public int use { get; set; }
}
