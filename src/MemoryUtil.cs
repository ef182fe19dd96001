/*
 * Frees what is no longer held, e.g. after a music clip is let go.
 */
using System;

public class MemoryUtil
{
    public static void ClearMemory()
    {
        GC.Collect();
    }
}
