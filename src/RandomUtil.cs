/*
 * Message ids. Replies are matched to their callbacks by id in dictionaries, so an id is never
 * given twice.
 */
using System;

public class RandomUtil
{
    public static string MsgRandonCode()
    {
        return Guid.NewGuid().ToString("N");
    }
}
