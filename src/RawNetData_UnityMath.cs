/*
 * Network forms of Unity's Vector2, Vector3 and Quaternion as consecutive floats in component
 * order. Each type reports a fixed size, writes its fields in order and reads them back in the
 * same order through a shared SetBytesParam cursor, so reads must match writes field for field.
 * Copy and the To methods convert to and from the Unity struct.
 */
using System;
using UnityEngine;

[Serializable]
public class RNDVector2f : RawNetData
{
    public float x, y;

    public RNDVector2f()
    {
    }

    public override int GetSize()
    {
        // Two floats make 8 bytes, matching the two values that GetBytes writes.
        return sizeof(float) * 2;
    }

    public override int GetBytes(byte[] data, int start)
    {
        int start_ = start;
        start += RawNetData.Raw_GetBytes(data, start, x);
        start += RawNetData.Raw_GetBytes(data, start, y);
        return start - start_;
    }

    public override int SetBytes(byte[] data, int start)
    {
        // The cursor starts at start and each read moves it past one float, so GetTotalSize
        // returns the bytes consumed, 8 here.
        SetBytesParam param = new SetBytesParam(start);
        x = RawNetData.Raw_SetBytes_Float(data, param);
        y = RawNetData.Raw_SetBytes_Float(data, param);
        return param.GetTotalSize();
    }

    virtual public void Copy(Vector2 v)
    {
        x = v.x;
        y = v.y;
    }

    virtual public Vector2 ToVector2()
    {
        return new Vector2(x, y);
    }
}

[Serializable]
public class RNDVector3f : RawNetData
{
    public float x, y, z;

    public RNDVector3f()
    {
    }

    public override int GetSize()
    {
        // Three floats for x, y and z make 12 bytes.
        return sizeof(float) * 3;
    }

    public override int GetBytes(byte[] data, int start)
    {
        int start_ = start;
        start += RawNetData.Raw_GetBytes(data, start, x);
        start += RawNetData.Raw_GetBytes(data, start, y);
        start += RawNetData.Raw_GetBytes(data, start, z);
        return start - start_;
    }

    public override int SetBytes(byte[] data, int start)
    {
        SetBytesParam param = new SetBytesParam(start);
        x = RawNetData.Raw_SetBytes_Float(data, param);
        y = RawNetData.Raw_SetBytes_Float(data, param);
        z = RawNetData.Raw_SetBytes_Float(data, param);
        return param.GetTotalSize();
    }

    virtual public void Copy(Vector3 v)
    {
        x = v.x;
        y = v.y;
        z = v.z;
    }

    virtual public Vector3 ToVector3()
    {
        return new Vector3(x, y, z);
    }
}

[Serializable]
public class RNDVector4f : RawNetData
{
    public float x, y, z, w;

    public RNDVector4f()
    {
    }

    public override int GetSize()
    {
        // Four floats make 16 bytes, stored as x, y, z, w, the same order Unity's Quaternion
        // fields and constructor use.
        return sizeof(float) * 4;
    }

    public override int GetBytes(byte[] data, int start)
    {
        int start_ = start;
        start += RawNetData.Raw_GetBytes(data, start, x);
        start += RawNetData.Raw_GetBytes(data, start, y);
        start += RawNetData.Raw_GetBytes(data, start, z);
        start += RawNetData.Raw_GetBytes(data, start, w);
        return start - start_;
    }

    public override int SetBytes(byte[] data, int start)
    {
        SetBytesParam param = new SetBytesParam(start);
        x = RawNetData.Raw_SetBytes_Float(data, param);
        y = RawNetData.Raw_SetBytes_Float(data, param);
        z = RawNetData.Raw_SetBytes_Float(data, param);
        w = RawNetData.Raw_SetBytes_Float(data, param);
        return param.GetTotalSize();
    }

    /// <summary>
    /// Copies the raw components without normalizing them, so ToQuaternion returns exactly the
    /// values received.
    /// </summary>
    virtual public void Copy(Quaternion v)
    {
        x = v.x;
        y = v.y;
        z = v.z;
        w = v.w;
    }

    virtual public Quaternion ToQuaternion()
    {
        return new Quaternion(x, y, z, w);
    }
}
