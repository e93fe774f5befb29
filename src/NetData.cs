/*
 * Turns a subclass's public instance fields into a flat byte stream and back, using reflection.
 * GetBytes walks the type hierarchy from the top base class down to the runtime type, writing each
 * level's own fields in metadata-token order. Each field is written as a primitive, as an array of
 * primitives or nested objects, or as a nested NetData, with no tags, lengths or padding between
 * them. SetBytes walks the same order and removes each field's bytes from the front of a shared
 * List<byte>, so nested objects and later fields pick up where the previous read stopped. Byte
 * sizes come either from an instance, using the live array lengths, or from a type alone, using
 * NAME_SIZE static fields, and both results go into one static cache.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

[System.Serializable]
public class NetData
{
    /// <summary>
    /// Runtime type captured by the constructor, so every walk starts at the most derived class
    /// rather than at NetData.
    /// </summary>
    protected Type mThisType;

    /// <summary>
    /// Total stream size per type, filled by both the instance and the static GetByteCount.
    /// Whichever of the two computes a type first fixes the cached value for both.
    /// </summary>
    [NonSerialized]
    protected static Dictionary<Type, uint> s_mFastGetByteList;

    /// <summary>
    /// Per-type list of declared public instance fields, already sorted, so reflection and sorting
    /// run once per type.
    /// </summary>
    [NonSerialized]
    protected static Dictionary<Type, FieldInfo[]> s_mFieldInfoList;

    static NetData()
    {
        // Created in the static constructor, so both caches exist before any instance or static
        // method reads them.
        s_mFastGetByteList = new Dictionary<Type, uint>();
        s_mFieldInfoList = new Dictionary<Type, FieldInfo[]>();
    }

    public NetData()
    {
        mThisType = GetType();
    }

    /// <summary>
    // 获取数据格式的二进制流.
    /// </summary>
    public virtual
    byte[] GetBytes()
    {
        var listByte = new List<byte>();
        // Appends into a fresh list so the shared list-based overload can serve nested objects
        // too.
        GetBytes(listByte);
        return listByte.ToArray();
    }

    /// <summary>
    // 获取数据格式的二进制流.
    /// </summary>
    public virtual
    void GetBytes(List<byte> listByte)
    {
        // Starting from mThisType means a call through a base reference still writes the derived
        // fields.
        GetBytesByType(mThisType, listByte);
    }

    protected virtual
    void GetBytesByType(Type type, List<byte> listByte)
    {
        // NetData declares nothing to serialize, so the recursion stops here.
        if (type == typeof(NetData))
        {
            return;
        }
        //递归基类.
        if (type.BaseType != null && type.BaseType != typeof(NetData))
        {
            // Base class fields come first, e.g. for class B : A the stream is A's fields followed
            // by B's fields.
            GetBytesByType(type.BaseType, listByte);
        }

        // The list holds only this level's declared fields, so the recursion writes no field
        // twice.
        var pFiledInfos = GetFieldInfo(type);
        for(int i=0;i<pFiledInfos.Length;i++)
        {
            GetBytesByField(pFiledInfos[i], listByte);
        }
    }

    protected virtual 
    void GetBytesByField(FieldInfo field, List<byte> listByte)
    {
        var type = field.FieldType;
        // Primitive fields take their fixed size, e.g. an int field appends 4 bytes and a bool
        // field appends 1.
        if (type.IsValueType)
        {
            var data = TypeObjectToByte(type, field.GetValue(this));
            listByte.AddRange(data);
        }
        else if (type.IsArray)
        {
            var underlyingType = type.GetElementType();
            // Elements are written back to back with no length prefix, so the reader relies on an
            // array of the same length already being present.
            var arr = field.GetValue(this) as Array;
            GetBytesByArray(arr, underlyingType, listByte);
        }
        else if (type.IsClass && type.IsSubclassOf(typeof(NetData)))
        {
            var value = field.GetValue(this) as NetData;
            // The nested object appends its own fields inline, directly after the preceding
            // field's bytes.
            value.GetBytes(listByte);
        }
        else
        {
            DebugLog.Error("NetData: GetBytesByField Not support!!! type: " + type);
        }
    }

    protected virtual
    void GetBytesByArray(Array arr, Type type, List<byte> listByte)
    {
        var len = arr.Length;
        // An empty array writes nothing and takes no space in the stream.
        if(len > 0)
        {
            var i = 0;
            if (type.IsValueType)
            {
                byte[] data = null;
                while (i < len)
                {
                    data = TypeObjectToByte(type, arr.GetValue(i));
                    listByte.AddRange(data);
                    ++i;
                }
            }
            else if (type.IsClass && type.IsSubclassOf(typeof(NetData)))
            {
                NetData data = null;
                while (i < len)
                {
                    data = arr.GetValue(i) as NetData;
                    data.GetBytes(listByte);
                    ++i;
                }
            }
            else
            {
                DebugLog.Error("NetData: GetBytesByArray Not support!!! type: " + type);
            }
        }
    }

    /// <summary>
    // 读取二进制数据流转换到数据结构.
    /// </summary>
    public virtual 
    void SetBytes(byte[] data)
    {
        // A null buffer is logged, and the fields keep their current values.
        if (data == null)
        {
            DebugLog.Error("NetData::SetBytes data is null!");
            return;
        }
        // The bytes are copied into a list because reading consumes them from the front.
        var list = new List<byte>();
        list.AddRange(data);
        SetBytes(list);
    }

    public virtual
    void SetBytes(byte[] data, int beginIndex)
    {
        if (data == null)
        {
            DebugLog.Error("data is null!");
            return;
        }
        var list = new List<byte>();
        list.AddRange(data);
        // Leading bytes are dropped before reading. For example, beginIndex 4 on a 10-byte array
        // leaves 6 bytes to parse, and 0 or a negative value drops nothing.
        if(beginIndex > 0)
        {
            list.RemoveRange(0, beginIndex);
        }
        SetBytes(list);
    }

    /// <summary>
    // 读取二进制数据流转换到数据结构.
    /// </summary>
    public virtual
    void SetBytes(List<byte> listByte)
    {
        // On return, the bytes this object read have been removed from listByte, so a caller can
        // pass the same list on to the next object.
        SetBytesByType(mThisType, listByte);
    }

    protected virtual 
    void SetBytesByType(Type type, List<byte> listByte)
    {
        if (type == typeof(NetData))
        {
            return;
        }
        // Reads base class fields first, mirroring the write order in GetBytesByType.
        if (type.BaseType != null && type.BaseType != typeof(NetData))
        {
            SetBytesByType(type.BaseType, listByte);
        }
        var pFiledInfos = GetFieldInfo(type);
        for(int i=0;i<pFiledInfos.Length;i++)
        {
            SetBytesByField(pFiledInfos[i], listByte);
        }
    }

    protected virtual
    void SetBytesByField(FieldInfo field, List<byte> listByte)
    {
        var type = field.FieldType;

        if (type.IsValueType)
        {
            // The field takes exactly its primitive size from the front of the list, then those
            // bytes are removed. For example, a uint field takes 4 bytes and the next field starts
            // at the new index 0.
            var count = ByteCount.Get(type);
            var list = listByte.GetRange(0, (int)count);
            field.SetValue(this, ByteToTypeObject(type, list.ToArray()));
            listByte.RemoveRange(0, (int)count);
        }
        else if (type.IsArray)
        {
            var elementType = type.GetElementType();
            if (elementType == null)
            {
                DebugLog.Error("Can,t find array type.");
                return;
            }
            // The array already stored in the field is filled in place, so its current length
            // decides how many elements are read.
            var arr = field.GetValue(this) as Array;
            SetBytesByArray(arr, elementType, listByte);
        }
        else if (type.IsClass && type.IsSubclassOf(typeof(NetData)))
        {
            var value = field.GetValue(this) as NetData;
            if (value == null)
            {
                // The created instance is stored back into the field, so the read values are kept
                // on this object.
                value = Activator.CreateInstance(type) as NetData;
                field.SetValue(this, value);
            }
            // The nested read removes its own bytes from the shared list, so the next field starts
            // right after them.
            value.SetBytes(listByte);
        }
        else
        {
            DebugLog.Error("NetData: SetBytesByField Not support!!! type: " + type);
        }

    }

    protected virtual 
    void SetBytesByArray(Array arr, Type type, List<byte> listByte)
    {
        // A zero-length array consumes no bytes.
        var len = arr.Length;
        if(len > 0 )
        {
            var i = 0;
            uint count = 0;
            List<byte> par = null;
            if (type.IsValueType)
            {
                count = ByteCount.Get(type);
                while (i < len)
                {
                    // Element i is read at offset i*count while the list is still whole. For
                    // example, int[3] reads offsets 0, 4 and 8, then 12 bytes are removed at once.
                    par = listByte.GetRange((int)(i * count), (int)count);
                    arr.SetValue(ByteToTypeObject(type, par.ToArray()), i);
                    ++i;
                }
                listByte.RemoveRange(0, (int)(len * count));
            }
            else if (type.IsClass && type.IsSubclassOf(typeof(NetData)))
            {
                // NetData elements use a fixed stride taken from the static per-type size, which
                // depends on the NAME_SIZE constants rather than on live array lengths.
                count = GetByteCount(type);
                while (i < len)
                {
                    var value = arr.GetValue(i) as NetData;
                    if (value == null)
                    {
                        // Empty slots get a new instance, and SetValue stores it so the array
                        // keeps the filled object.
                        value = Activator.CreateInstance(type) as NetData;
                    }
                    arr.SetValue(value, i);
                    // Each element reads from its own copied slice, so its consuming read leaves
                    // listByte untouched until the whole block is removed below. For example, a
                    // stride of 6 with 2 elements gives slices [0,6) and [6,12), then 12 bytes are
                    // removed.
                    par = listByte.GetRange((int)(i * count), (int)count);
                    value.SetBytes(par);
                    ++i;
                }
                listByte.RemoveRange(0, (int)(len * count));
            }
            else
            {
                DebugLog.Error("NetData: SetBytesByArray Not support!!! type: " + type);
            }
        }
    }


    /// <summary>
    // 获取数据结构的二进制流的大小.
    /// </summary>
    public virtual
    uint GetByteCount()
    {
        uint byteCount = 0;
        // A cached size is returned as is. Otherwise it is computed from this instance once and
        // stored for the type.
        if (s_mFastGetByteList.TryGetValue(mThisType, out byteCount))
        {
            return byteCount;
        }
        byteCount = atom_GetByteCount();
        s_mFastGetByteList.Add(mThisType, byteCount);
        return byteCount;
    }

    protected virtual 
    uint atom_GetByteCount()
    {
        uint pByteCount = 0;

        // Without DeclaredOnly, inherited public fields are included, so the whole hierarchy is
        // counted in one pass. Order does not matter for a sum.
        var fieldList = mThisType.GetFields(BindingFlags.Instance | BindingFlags.Public);
        for(int i=0;i<fieldList.Length;i++)
        {
            pByteCount += GetByteCountByField(fieldList[i]);
        }
        return pByteCount;
    }

    protected virtual 
    uint GetByteCountByField(FieldInfo field)
    {
        var type = field.FieldType;
        uint byteCount = 0;
        if (type.IsValueType)
        {
            byteCount = ByteCount.Get(type);
        }
        else if (type.IsArray)
        {
            var elementType = type.GetElementType();
            // Counts the array currently in the field, so the result follows its live length.
            var arr = field.GetValue(this) as Array;
            byteCount = GetByteCountByArray(arr, elementType);
        }
        else if (type.IsClass && type.IsSubclassOf(typeof(NetData)))
        {
            var value = field.GetValue(this) as NetData;
            // A missing nested object is logged and counted as 0 bytes.
            if(value == null)
            {
                DebugLog.Error("NetData must be instance!!");
                byteCount = 0;
            }
            else
            {
                byteCount =  value.GetByteCount();
            }
        }
        else
        {
            DebugLog.Error("NetData: GetByteCountByField not support type: " + type);
            byteCount = 0;
        }
        return byteCount;
    }

    protected virtual
    uint GetByteCountByArray(Array arr, Type type)
    {
        var len = arr.Length;
        if (len > 0)
        {
            if (type.IsValueType)
            {
                // For example, float[4] gives 4 * 4 = 16 bytes.
                return (uint)((int)ByteCount.Get(type) * len);
            }
            else if (type.IsClass && type.IsSubclassOf(typeof(NetData)))
            {
                var data = arr.GetValue(0) as NetData;
                // The first element's size is multiplied by the length, which matches the fixed
                // stride SetBytesByArray reads.
                return (uint)((int)data.GetByteCount() * len);
            }
            else
            {
                DebugLog.Error("NetData: GetByteCountByArray Not support!!! type: " + type);
            }
        }
        return 0;
    }


    /// <summary>
    // 获取Type的类型.
    /// </summary>
    protected static
    FieldInfo[] GetFieldInfo(Type type)
    {
        if (s_mFieldInfoList.ContainsKey(type))
        {
            return s_mFieldInfoList[type];
        }
		
        // DeclaredOnly keeps each hierarchy level to its own fields. The base-first recursion in
        // GetBytesByType and SetBytesByType covers the rest.
        var list = type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
		// Sorting by MetadataToken gives one fixed field order, so GetBytes and SetBytes visit the
		// fields identically.
		Array.Sort<FieldInfo>(list, new FieldInfoComparer());
        s_mFieldInfoList.Add(type, list);
        return list;
    }

    [System.Serializable]
    private class FieldInfoComparer : IComparer<FieldInfo>
    {
        /// <summary>
        /// Orders fields by ascending metadata token. Equal tokens compare as 0.
        /// </summary>
        public virtual int Compare(FieldInfo a, FieldInfo b)
        {
			int aTK = a.MetadataToken;
			int bTK = b.MetadataToken;
			if(aTK > bTK) return 1;
			if( aTK < bTK) return -1;
			return 0;
        }
    }


    protected static 
    object ByteToTypeObject(Type type, byte[] data)
    {
        var dataType = type;
        if (dataType == typeof(bool))
        {
            // Every branch reads from index 0 of a slice sized by ByteCount.Get. Multi-byte values
            // use BitConverter, so they follow the platform's byte order.
            return BitConverter.ToBoolean(data, 0);
        }
        if (dataType == typeof(byte))
        {
            return data[0];
        }
        if (dataType == typeof(sbyte))
        {
            // The raw byte is reinterpreted, so negative sbyte values written as raw bytes read
            // back.
            return unchecked((sbyte)data[0]);
        }
        if (dataType == typeof(char))
        {
            return BitConverter.ToChar(data, 0);
        }
        if (dataType == typeof(short))
        {
            return BitConverter.ToInt16(data, 0);
        }
        if (dataType == typeof(ushort))
        {
            return BitConverter.ToUInt16(data, 0);
        }
        if (dataType == typeof(int))
        {
            return BitConverter.ToInt32(data, 0);
        }
        if (dataType == typeof(uint))
        {
            return BitConverter.ToUInt32(data, 0);
        }
        if (dataType == typeof(float))
        {
            return BitConverter.ToSingle(data, 0);
        }
        if (dataType == typeof(double))
        {
            return BitConverter.ToDouble(data, 0);
        }
        if (dataType == typeof(long))
        {
            return BitConverter.ToInt64(data, 0);
        }
        if (dataType == typeof(ulong))
        {
            return BitConverter.ToUInt64(data, 0);
        }
        // Value types not listed here, such as other structs or enums, produce null.
        return null;
    }

    protected static 
    byte[] TypeObjectToByte(Type type, object obj)
    {
        var dataType = type;

        if (dataType == typeof(bool))
        {
            // Convert.ToBoolean unboxes the field value. BitConverter writes a bool as 1 byte and
            // a char as 2, matching the reads above.
            return BitConverter.GetBytes(Convert.ToBoolean(obj));
        }
        if (dataType == typeof(byte))
        {
            return new byte[1] { Convert.ToByte(obj) };
        }
        if (dataType == typeof(sbyte))
        {
            // Negative sbyte values are written as their raw byte.
            return new byte[1] { unchecked((byte)Convert.ToSByte(obj)) };
        }
        if (dataType == typeof(char))
        {
            return BitConverter.GetBytes(Convert.ToChar(obj));
        }
        if (dataType == typeof(short))
        {
            return BitConverter.GetBytes(Convert.ToInt16(obj));
        }
        if (dataType == typeof(ushort))
        {
            return BitConverter.GetBytes(Convert.ToUInt16(obj));
        }
        if (dataType == typeof(int))
        {
            return BitConverter.GetBytes(Convert.ToInt32(obj));
        }
        if (dataType == typeof(uint))
        {
            return BitConverter.GetBytes(Convert.ToUInt32(obj));
        }
        if (dataType == typeof(float))
        {
            return BitConverter.GetBytes(Convert.ToSingle(obj));
        }
        if (dataType == typeof(double))
        {
            return BitConverter.GetBytes(Convert.ToDouble(obj));
        }
        if (dataType == typeof(long))
        {
            return BitConverter.GetBytes(Convert.ToInt64(obj));
        }
        if (dataType == typeof(ulong))
        {
            return BitConverter.GetBytes(Convert.ToUInt64(obj));
        }
        // Returns null for any value type not listed here.
        return null;
    }

    public static
    uint GetByteCount(Type type)
    {
        // Computes a size from the type alone, without an instance, for example to slice arrays of
        // NetData in SetBytesByArray. Types that are not NetData subclasses are logged and give 0.
        if (!type.IsSubclassOf(typeof(NetData)))
        {
            DebugLog.Error("static GetByteCountFast can not get byte");
            return 0;
        }
        // Shares the cache with the instance GetByteCount.
        if (s_mFastGetByteList.ContainsKey(type))
        {
            return (s_mFastGetByteList[type]);
        }
        uint count = atom_GetByteCount(type);
        s_mFastGetByteList.Add(type, count);
        return count;
    }

    protected static 
    uint atom_GetByteCount(Type type)
    {
        if (!type.IsSubclassOf(typeof(NetData)))
        {
            DebugLog.Error("static GetByteCount can not get byte");
            return 0;
        }

        uint pByteCount = 0;
        // Uses the same field set as the instance version, including inherited public fields.
        var fieldList = type.GetFields(BindingFlags.Instance | BindingFlags.Public);
        for(int i=0;i<fieldList.Length;i++)
        {
            pByteCount += GetByteCountByField(type,fieldList[i]);
        }
        return pByteCount;
    }

    protected static
    uint GetByteCountByField(Type parentType, FieldInfo field)
    {
        var type = field.FieldType;
        uint byteCount = 0;
        if (type.IsValueType)
        {
            byteCount = ByteCount.Get(type);
        }
        else if (type.IsArray)
        {
            // An array field's length comes from a public static named field plus "_SIZE" on the
            // type or one of its base types, e.g. a field Items needs Items_SIZE.
            var arraySize = parentType.GetField(field.Name + "_SIZE", BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);
            if(arraySize == null)
            {
                DebugLog.Error("Can't get byte count from Array!!! type: " + field + " Please define a var name: " + field.Name +"_SIZE" );
                return 0;
            }

            var elementType = type.GetElementType();
            // Convert.ToInt32 accepts any numeric constant type. For example, Items_SIZE = 8 with
            // int elements gives 32 bytes.
            var length = Convert.ToInt32(arraySize.GetValue(null));
            byteCount = GetByteCountByArray(elementType, length);
        }
        else if (type.IsClass && type.IsSubclassOf(typeof(NetData)))
        {
            // A nested NetData field is sized by recursing on its declared type, with the result
            // cached.
            byteCount = GetByteCount(type);
        }
        else
        {
            DebugLog.Error("NetData: unkonw type to get byte. type: " + type);
            byteCount = 0;
        }
        return byteCount;
    }

    protected static
    uint GetByteCountByArray(Type type, int length)
    {
        // A length of 0 or less skips the branches below and falls through to the log, returning
        // 0.
        if (length > 0)
        {
            if (type.IsValueType)
            {
                return (uint)((int)ByteCount.Get(type) * length);
            }
            else if (type.IsClass && type.IsSubclassOf(typeof(NetData)))
            {
                return (uint)((int)GetByteCount(type) * length);
            }
            else if (type.IsArray)
            {
                DebugLog.Error("Not support!!!");
            }
        }
        DebugLog.Error("NetData: unkonw type to get byte. type: " + type + " length: " + length);
        return 0;
    }

}
