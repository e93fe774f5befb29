/*
 * Maps the primitive value types to their sizes in bytes, both as named constants and through a
 * lookup by Type in Get; the sizes match the .NET sizes of those types, with bool counted as one
 * byte.
 */
using System;

[Serializable]
public class ByteCount
{
    [NonSerialized]
    public const uint Bool = 1;
    [NonSerialized]
    public const uint Byte = 1;
    [NonSerialized]
    public const uint SByte = 1;
    [NonSerialized]
    public const uint Char = 2;
    [NonSerialized]
    public const uint Int16 = 2;
    [NonSerialized]
    public const uint UInt16 = 2;
    [NonSerialized]
    public const uint Int32 = 4;
    [NonSerialized]
    public const uint UInt32 = 4;
    [NonSerialized]
    public const uint Single = 4;
    [NonSerialized]
    public const uint Double = 8;
    [NonSerialized]
    public const uint Int64 = 8;
    [NonSerialized]
    public const uint UInt64 = 8;

    /// <summary>
    /// Compares the type against each supported primitive in turn and returns its size, for example
    /// typeof(float) gives 4 and typeof(UInt64) gives 8; any other type, including structs and
    /// string, is logged as an error, triggers a debugger break and yields 0.
    /// </summary>
    public static uint Get(Type type)
    {
        if (type == typeof(bool))
            return 1;
        else if (type == typeof(byte))
            return 1;
        else if (type == typeof(sbyte))
            return 1;
        else if (type == typeof(char))
            return 2;
        else if (type == typeof(Int16))
            return 2;
        else if (type == typeof(UInt16))
            return 2;
        else if (type == typeof(Int32))
            return 4;
        else if (type == typeof(UInt32))
            return 4;
        else if (type == typeof(float))
            return 4;
        else if (type == typeof(double))
            return 8;
        else if (type == typeof(Int64))
            return 8;
        else if (type == typeof(UInt64))
            return 8;
        else
        {
            DebugLog.Error("ByteCount.Get must be a value type! CurType: " + type.ToString());
            UnityEngine.Debug.DebugBreak();
        }
        return 0;
    }
}
