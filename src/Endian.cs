/*
 * Byte order of the socket frames, which carry their length big-endian. BinaryStream reads and
 * writes in host order, so a length is swapped unless the host is big-endian itself.
 */
using System;

public class Endian
{
    public static bool IsBigEndian
    {
        get
        {
            return !BitConverter.IsLittleEndian;
        }
    }

    public static int SwapInt32(int value)
    {
        // Each Converter call swaps only on one kind of host; together they always swap.
        return BitConverter.IsLittleEndian ? Converter.GetBigEndian(value) : Converter.GetLittleEndian(value);
    }
}
