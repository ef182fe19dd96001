/*
 * Serializable response whose result is a list of RewardVo entries.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// <Bankruptcy>
/// </summary>
[System.Serializable]
public class BankruptcyRes
{
    public BankruptcyRes() { }

    public List<RewardVo> result { get; set; }
}
