/*
 * Converts numbers between host byte order and a fixed big- or little-endian order. Each
 * GetBigEndian checks BitConverter.IsLittleEndian and swaps bytes only on little-endian hosts.
 * Each GetLittleEndian swaps only on big-endian hosts, so one call gives the same fixed order on
 * either kind of machine. Integer swaps use masks and shifts, while float and double swaps reverse
 * the byte array from BitConverter. Applying the same conversion twice returns the original value.
 */
using System;

public class Converter
{
    public Converter()
    {

    }

    public static int GetBigEndian(int value)
    {
        if (BitConverter.IsLittleEndian)
        {
            return swapByteOrder(value);
        }
        return value;
    }

    public static UInt16 GetBigEndian(UInt16 value)
    {
        if (BitConverter.IsLittleEndian)
        {
            return swapByteOrder(value);
        }
        return value;
    }

    public static UInt32 GetBigEndian(UInt32 value)
    {
        if (BitConverter.IsLittleEndian)
        {
            return swapByteOrder(value);
        }
        return value;
    }

    public static long GetBigEndian(long value)
    {
        if (BitConverter.IsLittleEndian)
        {
            return swapByteOrder(value);
        }
        return value;
    }

    public static double GetBigEndian(double value)
    {
        if (BitConverter.IsLittleEndian)
        {
            return swapByteOrder(value);
        }
        return value;
    }

    public static float GetBigEndian(float value)
    {
        if (BitConverter.IsLittleEndian)
        {
            return swapByteOrder(value);
        }
        return value;
    }

    public static int GetLittleEndian(int value)
    {
        if (BitConverter.IsLittleEndian)
        {
            return value;
        }

        return swapByteOrder(value);
    }

    public static UInt32 GetLittleEndian(UInt32 value)
    {
        if (BitConverter.IsLittleEndian)
        {
            return value;
        }

        return swapByteOrder(value);
    }

    public static UInt16 GetLittleEndian(UInt16 value)
    {
        if (BitConverter.IsLittleEndian)
        {
            return value;
        }
        
        return swapByteOrder(value);
    }

    public static double GetLittleEndian(double value)
    {
        if (BitConverter.IsLittleEndian)
        {
            return value;
        }
        return swapByteOrder(value);
    }

    private static int swapByteOrder(int value)
    {
        // Each byte is shifted to its mirror slot and masked, so 0x11223344 becomes 0x44332211;
        // the uint mask widens the expression to long, and the cast brings it back to int.
        int r = (int)(((0x000000FF) & (value >> 24)) 
            | ((0x0000FF00) & (value >> 8)) 
            | ((0x00FF0000) & (value << 8)) 
            | ((0xFF000000) & (value << 24)));
        return r;
    }

    private static long swapByteOrder(long value)
    {
        // Made unsigned so right shifts bring in zeros rather than copies of the sign bit before
        // masking.
        var uvalue = (ulong)value;
        ulong lvalue = (((0x00000000000000FF) & (uvalue >> 56)) 
        | ((0x000000000000FF00) & (uvalue >> 40)) 
        | ((0x0000000000FF0000) & (uvalue >> 24)) 
        | ((0x00000000FF000000) & (uvalue >> 8)) 
        | ((0x000000FF00000000) & (uvalue << 8)) 
        | ((0x0000FF0000000000) & (uvalue << 24)) 
        | ((0x00FF000000000000) & (uvalue << 40)) 
        | ((0xFF00000000000000) & (uvalue << 56)));
        return (long)lvalue;
    }

    private static UInt16 swapByteOrder(UInt16 value)
    {
        UInt16 r = (UInt16)(((0x00FF) & (value >> 8)) | ((0xFF00) & (value << 8)));
        return r;
    }

    private static UInt32 swapByteOrder(UInt32 value)
    {
        UInt32 r = (UInt32)(((0x000000FF) & (value >> 24)) 
            | ((0x0000FF00) & (value >> 8)) 
            | ((0x00FF0000) & (value << 8)) 
            | ((0xFF000000) & (value << 24)));
        return r;
    }

    /// <summary>
    /// Floating-point values are swapped as raw bytes, because shift operators do not apply to
    /// them.
    /// </summary>
    private static double swapByteOrder(double value)
    {
        byte[] bytes = System.BitConverter.GetBytes(value);
        Array.Reverse(bytes, 0, bytes.Length);
        return System.BitConverter.ToDouble(bytes, 0);
    }

    private static float swapByteOrder(float value)
    {
        byte[] bytes = System.BitConverter.GetBytes(value);
        Array.Reverse(bytes, 0, bytes.Length);
        return System.BitConverter.ToSingle(bytes, 0);
    }
}
