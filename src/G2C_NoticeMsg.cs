/*
 * Reads and writes a notice message with a hand-written layout instead of the generic NetData
 * path. The layout is two one-byte flags, a 50-byte title, a 512-byte link, and then a content
 * block whose length comes from the incoming buffer rather than a fixed size. SetBytes, GetBytes
 * and GetSize all route to private helpers that walk fields in that order, and the string getters
 * decode the buffers.
 */
using System;

[System.Serializable]
public class G2C_NoticeMsg : RawNetData
{
    public byte  ucSwitch;
    public byte  ucDialogType;
    public byte[] caTitle;
    public byte[] caLink;
    public byte[] caContent;
    
    [System.NonSerialized]
    public static readonly int caTitle_SIZE = 50;
    [System.NonSerialized]
    public static readonly int caContent_SIZE = 4096;
    [System.NonSerialized]
    public static readonly int caLink_SIZE = 512;
    
    public G2C_NoticeMsg()
    {
        caTitle = new byte[caTitle_SIZE];
        caLink = new byte[caLink_SIZE];
    }

    public override int GetSize()
    {
        return GetSizeSelf();
    }
    
    public override int GetBytes(byte[] data, int start)
    {
        return GetBytesSelf(data, start);
    }

    public override int SetBytes(byte[] data, int start)
    {
        return SetBytesSelf(data, start);
    }
    
    public virtual String GetTitle()
    {
        return StringEx.FromUnicodeByte(caTitle);
    }
    
    public virtual String GetContent()
    {
        return StringEx.FromUnicodeByte(caContent);
    }

    public virtual String GetLink()
    {
        return StringEx.FromUnicodeByte(caLink);
    }

    /// <summary>
    /// Sizes caContent from the total message size: a contentSize of 1000 leaves 1000 - 564 = 436
    /// content bytes. When contentSize is below 564 it only logs an error and leaves caContent as
    /// it was.
    /// </summary>
    public virtual void Raw_SetBytes(byte[] data, RawNetData.SetBytesParam param, ushort contentSize)
    {
        if ( GetRealStart() > contentSize)
            DebugLog.Error("Start Size is longer than content Size");
        else
            caContent = new byte[contentSize - GetRealStart()];

        RawNetData.Raw_SetBytes(data, param, caContent);
    }
    
    /// <summary>
    /// The offset where the content block begins: 1 + 1 + 50 + 512 = 564 bytes.
    /// </summary>
    private int GetRealStart()
    {
        return 1 + 1 + caTitle_SIZE + caLink_SIZE;
    }
    
    private int GetSizeSelf()
    {
        if (null == caContent)
            return 1 + 1 + caTitle_SIZE + caLink_SIZE;
        else
            return 1 + 1 + caTitle_SIZE + caLink_SIZE + caContent.Length;
    }
    
    private int GetBytesSelf(byte[] data, int start)
    {
        int startPos = start;
        
        start += RawNetData.Raw_GetBytes(data, start, ucSwitch);
        start += RawNetData.Raw_GetBytes(data, start, ucDialogType);
        start += RawNetData.Raw_GetBytes(data, start, caTitle);
        start += RawNetData.Raw_GetBytes(data, start, caLink);
        
        if( null != caContent)
            start += RawNetData.Raw_GetBytes(data, start, caContent); 
        
        return start - startPos;
    }
    
    private int SetBytesSelf(byte[] data, int start)
    {
        int startPos = start;
        
        RawNetData.SetBytesParam param = new RawNetData.SetBytesParam(start);
        
        ucSwitch = RawNetData.Raw_SetBytes_Byte(data, param);
        ucDialogType = RawNetData.Raw_SetBytes_Byte(data, param);
        RawNetData.Raw_SetBytes(data, param, caTitle);
        RawNetData.Raw_SetBytes(data, param, caLink);
        
        // A fresh instance has a null caContent, so the content is sized from data.Length narrowed
        // to ushort, which wraps above 65535. A reused instance keeps the content length from its
        // earlier message.
        if (null != caContent)
            RawNetData.Raw_SetBytes(data, param, caContent);
        else
            Raw_SetBytes(data, param, (ushort)(data.Length));
        
        start += param.GetTotalSize();
        
        return start - startPos;
    }
}
