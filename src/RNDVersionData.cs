/*
 * Adds a one-byte version number after whatever RNDDynData serializes, reusing the Super-then-Self
 * layout with its own set of hooks.
 */
using System;

[Serializable]
public class RNDVersionData : RNDDynData
{
    public byte mVersion = 0;

    public RNDVersionData()
    {
    }

    public override int GetSize()
    {
        return GetSizeSuper() + GetSizeSelf();
    }

    public override int GetBytes(byte[] data, int start)
    {
        int start_ = start;
        start += GetBytesSuper(data, start);
        start += GetBytesSelf(data, start);
        return start - start_;
    }

    public override int SetBytes(byte[] data, int start)
    {
        int start_ = start;
        start += SetBytesSuper(data, start);
        start += SetBytesSelf(data, start);
        return start - start_;
    }

    /// <summary>
    /// These hooks are declared new rather than override, so RNDDynData's methods still call its
    /// own hooks that return 0; base.GetSize() therefore adds 0, and the total size is 1, the
    /// version byte alone.
    /// </summary>
    new virtual protected int GetSizeSuper() { return base.GetSize(); }
    new virtual protected int GetBytesSuper(byte[] data, int start) { return base.GetBytes(data, start); }
    new virtual protected int SetBytesSuper(byte[] data, int start) { return base.SetBytes(data, start); }

    new virtual protected int GetSizeSelf() { return 1; }
    new virtual protected int GetBytesSelf(byte[] data, int start) 
    {
        int start_ = start;
        start += RawNetData.Raw_GetBytes(data, start, mVersion);
        return start - start_;
    }

    new virtual protected int SetBytesSelf(byte[] data, int start) 
    {
        SetBytesParam param = new SetBytesParam(start);
        mVersion = RawNetData.Raw_SetBytes_Byte(data, param);
        return param.GetTotalSize();
    }
}
