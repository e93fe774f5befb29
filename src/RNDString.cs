/*
 * Serializes a string as a 4-byte length prefix followed by its characters, at ByteCount.Char
 * bytes per character.
 */
using System;

[Serializable]
public class RNDString : RawNetData
{
    public int length;
    public string chars;

    public RNDString()
    {
        chars = string.Empty;
    }

    /// <summary>
    /// Counts ByteCount.Char bytes per char, as Raw_GetBytes writes a char array.
    /// </summary>
    public override int GetSize()
    {
        return sizeof(UInt32) + chars.Length * (int)ByteCount.Char;
    }

    public override int GetBytes(byte[] data, int start)
    {
        int start_ = start;
        // length is set from chars on every write, so a value left from an earlier read never
        // reaches the output; for example "abc" writes 3 and then 6 bytes of characters, 10 bytes
        // in total.
        length = chars.Length;
        start += RawNetData.Raw_GetBytes(data, start, length);
        start += RawNetData.Raw_GetBytes(data, start, chars.ToCharArray());
        return start - start_;
    }

    public override int SetBytes(byte[] data, int start)
    {
        SetBytesParam param = new SetBytesParam(start);
        length = RawNetData.Raw_SetBytes_Int(data, param);
        // Bytes left after the length prefix; each char takes ByteCount.Char of them.
        int remaining = data.Length - (start + param.GetTotalSize());
        // Example: a 20-byte buffer read from 0 has 16 bytes left after the prefix, so lengths 0
        // through 8 are accepted, while 9 or a negative length throws before any array is
        // allocated.
        if (length < 0 || length * (int)ByteCount.Char > remaining)
        {
            throw new ArgumentOutOfRangeException("data", "String length " + length + " exceeds available data.");
        }
        char[] temp = new char[length];
        RawNetData.Raw_SetBytes(data, param, temp);
        chars = new string(temp);
        return param.GetTotalSize();
    }
}
