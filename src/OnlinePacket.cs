/*
 * Carries an OnlinePacketHeader through the base packet's header hooks and exposes its fields
 * through typed pass-through accessors. Encode and Decode transform the packet's back data in
 * place through the data encoder.
 */
using UnityEngine;
using System;


[Serializable]
public class OnlinePacket : NetPacketBase
{
    /// <summary>
    /// Typed reference to the same header object that CreateHeader hands to the base class.
    /// </summary>
    private OnlinePacketHeader mThisHead;

    public OnlinePacket()
    {
        
    }

    public OnlinePacket(NetMessage netMsg) : base(netMsg)
    {
    }

    public override NetPacketHeaderBase CreateHeader()
    {
        // Keeping a typed copy lets the accessors below reach the header fields without a cast.
        mThisHead = new OnlinePacketHeader();
        return mThisHead;
    }

    public override void DeleteHeader()
    {
        // The typed reference is cleared before the base cleanup runs.
        mThisHead = null;
        base.DeleteHeader();
    }

    public virtual
    OnlinePacketHeader GetThisHeader()
    {
        return mThisHead;
    }


    public virtual 
    bool Encode()
    {
        // The transform runs in place over the whole array returned by GetBackData. When there is
        // no data, it returns false and does nothing.
        byte[]  m_Date = GetBackData();
        if (m_Date == null)
        {
            return false;
        }
        DataEncoder.FendaVexEncode.EncodeData(m_Date, m_Date.Length);
        return true;
    }
    
    public virtual 
    bool Decode()
    {
        byte[]  m_Date = GetBackData();
        if (m_Date == null)
        {
            return false;
        }
        DataEncoder.FendaVexEncode.DecodeData(m_Date, m_Date.Length);
        return true;
    }

    public virtual string GetIMEICode()
    {
        // These accessors dereference mThisHead, so they need CreateHeader to have run and throw
        // NullReferenceException after DeleteHeader.
        return mThisHead.GetIMEICode();
    }

    public virtual void SetIMEICode(string str)
    {
        mThisHead.SetIMEICode(str);
    }

    public virtual uint GetSPId()
    {
        return mThisHead.GetSPId();
    }

    public virtual void SetSpId(uint id)
    {
        mThisHead.SetSpId(id);
    }

    public virtual ushort GetKeyCode()
    {
        return mThisHead.GetKeyCode();
    }

    public virtual void SetKeyCode(ushort code)
    {
        mThisHead.SetKeyCode(code);
    }

    public virtual uint GetCode()
    {
        return mThisHead.GetCode();
    }

    public virtual void SetCode(uint id)
    {
        mThisHead.SetCode(id);
    }


}
