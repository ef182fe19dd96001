/*
 * Serializable response type with no fields, only a default constructor.
 */
using System;
/// <summary>
/// <UpdateHighLevelAIAutoRes>
/// </summary>
[System.Serializable]
public class UpdateHighLevelAIAutoRes 
{
    public UpdateHighLevelAIAutoRes() { }
}
