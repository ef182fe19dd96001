/*
 * Serializable data holder pairing an item type id string with a numeric item id.
 */
using System;

[Serializable]
public class MainOpenItemAdded
{
    public string itemTypeId { get; set; }
    public int itemId { get; set; }
}
