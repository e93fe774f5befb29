/*
 * Extends the base packet header with a fixed 32-byte code buffer followed by mSpId, mCode and
 * mKeyCode. Pack and UnPack handle the base header first, then these fields, in the order buffer,
 * mSpId, mCode, mKeyCode. GetSize adds their 42 bytes to the base size.
 */
using UnityEngine;
using System;


[System.Serializable]
public class OnlinePacketHeader : NetPacketHeaderBase
{
    [NonSerialized]
    private const int MAX_IMEI_SIZE  = 32 ;
    protected byte[]     mIMEICode    ;
    protected uint		mSpId	;
    protected uint      mCode;
    protected ushort mKeyCode;


    public OnlinePacketHeader()
    {
        mIMEICode = new byte[MAX_IMEI_SIZE];
        mSpId = 0;
        mCode = 0;
        mKeyCode = 0;
    }


    public virtual string GetIMEICode()
    {
        // The whole fixed-size buffer is converted back to a string by StringEx.
        return StringEx.FromUnicodeByte(mIMEICode);
    }

    public virtual void SetIMEICode(string str)
    {
        // Writes into the existing fixed buffer rather than replacing it, so the packed width
        // stays MAX_IMEI_SIZE.
        StringEx.ToUnicodeByte(str, mIMEICode);
    }

    public virtual ushort GetKeyCode()
    {
        return mKeyCode;
    }

    public virtual void SetKeyCode(ushort code)
    {
        mKeyCode = code;
    }

    public virtual uint GetSPId()
    {
        return mSpId;
    }

    public virtual void SetSpId(uint id)
    {
        mSpId = id;
    }

    public virtual uint GetCode()
    {
        return mCode;
    }

    public virtual void SetCode(uint code)
    {
        mCode = code;
    }

    [NonSerialized]
    private static readonly uint HEADER_SIZE = 10;

    public override uint GetSize()
    {
        // For example, a base size of B gives B + 10 + 32 = B + 42 bytes.
        return (base.GetSize()+HEADER_SIZE+MAX_IMEI_SIZE);
    }
    

    public override bool UnPack(NetMessage netPacket)
    {
        // Short messages are rejected before any field is read, so the fixed offsets below stay
        // inside the buffer.
        if (netPacket.GetBackDataSize() < GetSize())
        {
            return false;
        }

        if (!base.UnPack(netPacket))
        {
            return false;
        }

        try
        {
            byte[] data = netPacket.GetBackData();
            // Reads start right after the base header, counted from the start of the back data.
            int beginIndex = (int)base.GetSize();
            Buffer.BlockCopy(data, beginIndex, mIMEICode, 0, MAX_IMEI_SIZE);
            beginIndex += MAX_IMEI_SIZE;
            mSpId = BitConverter.ToUInt32(data, beginIndex);
            beginIndex += 4;
            mCode = BitConverter.ToUInt32(data, beginIndex);
            beginIndex += 4;
            mKeyCode = BitConverter.ToUInt16(data, beginIndex);
            beginIndex += 2;
        }
        catch(System.Exception e)
        {
            DebugLog.Error(e);
            return false;
        }
        return true;
    }

    public override bool Pack(byte[] data, int beginIndex)
    {
        int nIndex = beginIndex;
        // The base header is written at beginIndex first. This header's fields follow it at
        // beginIndex plus the base size.
        if (!base.Pack(data, nIndex))
        {
            return false;
        }
        nIndex += (int)base.GetSize();
        try
        {
            byte[] byteData = null;

            byteData = mIMEICode;
            // Copies the full 32-byte buffer, matching the fixed width UnPack reads.
            Buffer.BlockCopy(byteData, 0, data, nIndex, byteData.Length);
            nIndex += byteData.Length;

            byteData = BitConverter.GetBytes(mSpId);
            Buffer.BlockCopy(byteData, 0, data, nIndex, byteData.Length);
            nIndex += byteData.Length;

            byteData = BitConverter.GetBytes(mCode);
            Buffer.BlockCopy(byteData, 0, data, nIndex, byteData.Length);
            nIndex += byteData.Length;

            // The ushort adds 2 bytes, ending at beginIndex + GetSize().
            byteData = BitConverter.GetBytes(mKeyCode);
            Buffer.BlockCopy(byteData, 0, data, nIndex, byteData.Length);
            nIndex += byteData.Length;
        }
        catch(System.Exception e)
        {
            DebugLog.Error(e);
            return false;
        }
        return true;
    }

}
