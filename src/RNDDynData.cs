/*
 * Base for layered serialization: size, write and read each run a Super hook and then a Self hook,
 * and each returns the sum of the byte counts the two hooks report. Both hooks return 0 here, so
 * an RNDDynData on its own has size 0 and writes and reads nothing.
 */
using System;

[Serializable]
public class RNDDynData : RawNetData
{
    public RNDDynData()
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

    virtual protected int GetSizeSuper() { return 0; }
    virtual protected int GetBytesSuper(byte[] data, int start) { return 0; }
    virtual protected int SetBytesSuper(byte[] data, int start) { return 0; }

    virtual protected int GetSizeSelf() { return 0; }
    virtual protected int GetBytesSelf(byte[] data, int start) { return 0; }
    virtual protected int SetBytesSelf(byte[] data, int start) { return 0; }
}
