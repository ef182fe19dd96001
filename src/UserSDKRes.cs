/*
 * Game login response whose result wraps a single token string.
 */
using UnityEngine;
public class GameLoginRes
{
    public GameLoginRes() { }
    public GameLoginResResult result { get; set; }
}
public class GameLoginResResult
{
    public GameLoginResResult() { }
    public string token { get; set; }
}
