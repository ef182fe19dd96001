/*
 * Keeps a growable byte buffer with separate read and write cursors, so data can be appended at
 * the write end while earlier bytes are consumed from the read end. Numbers are written and read
 * with BitConverter in host byte order, and strings as an Int32 byte count followed by UTF-8
 * bytes. Typed writes return the stream so calls can be chained, and the out-parameter reads do
 * the same. Shrink drops bytes already read so the buffer does not keep growing.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

public class BinaryStream
{
    /// <summary>
    /// The bytes between mReadPos and mWritePos are the unread data.
    /// </summary>
    private int mReadPos;
    private int mWritePos;
    private MemoryStream mStream;
    public BinaryStream()
    {
        mStream = new MemoryStream();
        mReadPos = 0;
        mWritePos = 0;
    }

    private byte[] GetBuffer()
    {
        return mStream.GetBuffer();
    }

    public void Write(byte[] buf, int offset, int count)
    {
        if (count == 0)
        {
            return;
        }
        // The shared MemoryStream position is set to the write cursor each time, because reads
        // move it too.
        mStream.Position = mWritePos;
        mStream.Write(buf, offset, count);
        mWritePos += count;
    }

    public void Write(BinaryStream other, int count)
    {
        if (count == 0)
        {
            return;
        }
        mStream.Position = mWritePos;
        // Copies count bytes starting at the other stream's read cursor; the other stream's
        // cursors are not advanced.
        mStream.Write(other.mStream.GetBuffer(), other.mReadPos, count);
        mWritePos += count;
    }

    public void Read(byte[] buf, int offset, int count)
    {
        if (count == 0)
        {
            return;
        }
        mStream.Position = mReadPos;
        mStream.Read(buf, offset, count);
        mReadPos += count;
    }

    public int Length
    {
        get
        {
            // Counts unread bytes; for example, 10 written and 4 read gives 6.
            return mWritePos - mReadPos;
        }
    }

    public char ReadChar()
    {
        // Reads straight from the underlying buffer at the read cursor without moving
        // mStream.Position; a char takes 2 bytes.
        char value = BitConverter.ToChar(mStream.GetBuffer(), mReadPos);
        mReadPos += 2;
        return value;
    }

    public Int16 ReadInt16()
    {
        Int16 value = BitConverter.ToInt16(mStream.GetBuffer(), mReadPos);
        mReadPos += 2;
        return value;
    }

    public UInt16 ReadUInt16()
    {
        UInt16 value = BitConverter.ToUInt16(mStream.GetBuffer(), mReadPos);
        mReadPos += 2;
        return value;
    }

    public Int32 ReadInt32()
    {
        Int32 value = BitConverter.ToInt32(mStream.GetBuffer(), mReadPos);
        mReadPos += 4;
        return value;
    }

    public Int64 ReadInt64()
    {
        Int64 value = BitConverter.ToInt64(mStream.GetBuffer(), mReadPos);
        mReadPos += 8;
        return value;
    }

    public UInt32 ReadUInt32()
    {
        UInt32 value = BitConverter.ToUInt32(mStream.GetBuffer(), mReadPos);
        mReadPos += 4;
        return value;
    }

    public Single ReadSingle()
    {
        Single value = BitConverter.ToSingle(mStream.GetBuffer(), mReadPos);
        mReadPos += 4;
        return value;
    }

    public string ReadString()
    {
        // This is the length prefix written by Write(string): "hi" is stored as a 4-byte value 2
        // followed by 2 bytes, 6 bytes in all.
        Int32 length = this.ReadInt32();
        string value = Encoding.UTF8.GetString(mStream.GetBuffer(), mReadPos, length);
        mReadPos += length;
        return value;
    }

    public Vector3 ReadVector3()
    {
        Vector3 value;
        value.x = ReadSingle();
        value.y = ReadSingle();
        value.z = ReadSingle();
        return value;
    }

    public BinaryStream Read(out Int32 d)
    {
        d = ReadInt32();
        return this;
    }

    public BinaryStream Read(out Single d)
    {
        d = ReadSingle();
        return this;
    }

    public BinaryStream Read(out UInt32 d)
    {
        d = ReadUInt32();
        return this;
    }

    public BinaryStream Read(out char d)
    {
        d = ReadChar();
        return this;
    }

    public BinaryStream Read(out Int16 d)
    {
        d = ReadInt16();
        return this;
    }

    public BinaryStream Read(out UInt16 d)
    {
        d = ReadUInt16();
        return this;
    }

    public BinaryStream Read(out string d)
    {
        d = ReadString();
        return this;
    }

    /// <summary>
    /// Moves the read cursor past bytes the caller does not need, just as AddReadPos does.
    /// </summary>
    public void ReadSkip(int sizeInByte)
    {
        mReadPos += sizeInByte;
    }

    public BinaryStream Write(Vector3 d)
    {
        this.Write(d.x).Write(d.y).Write(d.z);
        return this;
    }

    public BinaryStream Write(char d)
    {
        Write(BitConverter.GetBytes(d), 0, 2);
        return this;
    }

    public BinaryStream Write(Int16 d)
    {
        Write(BitConverter.GetBytes(d), 0, 2);
        return this;
    }

    public BinaryStream Write(Int32 d)
    {
        Write(BitConverter.GetBytes(d), 0, 4);
        return this;
    }

    public BinaryStream Write(Int64 d)
    {
        Write(BitConverter.GetBytes(d), 0, 8);
        return this;
    }

    public BinaryStream Write(UInt32 d)
    {
        Write(BitConverter.GetBytes(d), 0, 4);
        return this;
    }

    public BinaryStream Write(Single d)
    {
        Write(BitConverter.GetBytes(d), 0, 4);
        return this;
    }

    public BinaryStream Write(double d)
    {
        Write(BitConverter.GetBytes(d), 0, 8);
        return this;
    }

    public BinaryStream Write(string d)
    {
        // The prefix is the byte count rather than the character count, so multibyte UTF-8 text
        // reads back whole.
        var buff = Encoding.UTF8.GetBytes(d);
        Write(buff.Length);
        Write(buff, 0, buff.Length);
        return this;
    }

    public void AddReadPos(int offset)
    {
        mReadPos += offset;
    }

    /// <summary>
    /// Copies the unread bytes into a fresh stream at offset 0: with a write cursor of 10 and a
    /// read cursor of 4, six bytes move and the cursors become 6 and 0.
    /// </summary>
    public void Shrink()
    {
        if (this.Length > 0)
        {
            var tmp = new BinaryStream();
            tmp.Write(this, this.Length);
            mStream = tmp.mStream;
            mWritePos = mWritePos - mReadPos;
            mReadPos = 0;
        }
        else
        {
            // Nothing is left unread, so a new empty stream replaces the old buffer.
            mStream = new MemoryStream();
            mWritePos = 0;
            mReadPos = 0;
        }
    }

    public void DebugMsg()
    {
        string msg = "data:";
        for (int i = 0; i < this.Length; i++)
        {
            if (i % 9 == 8)
            {
                msg += "\n" + this.mStream.GetBuffer()[mReadPos + i] + " ";
            }
            else
            {
                byte[] bytes = this.mStream.ToArray();
                msg += (bytes[mReadPos + i]) + " ";
            }
        }
        Debug.Log(msg);
    }
}
