/*
 * Line-break element whose optional H attribute gives the break a fixed height; Name and Param are
 * still handled by the base parser first.
 */
using System;
using UnityEngine;

//-----------------------------------------------------------------------
// WML元数据
//

[Serializable]
public class XMElement_BR : XMElement
{
    //----------属性
    private const string		ATTR_BR_HEIGHT			= "H";		// H为此换行高


    //----------私有数据
    private int mSpecifyHeight;		// <BR H=X/>指定X高度

     //----------公开方法
    public XMElement_BR()
    {
        SetEleType(EType.BR);
        mSpecifyHeight = 0;
    }

    /// <summary>
    /// Only a positive height counts as specified, so 0, the constructor default, means none.
    /// </summary>
    public virtual bool	IsSpecifyHeight()
    {
        return mSpecifyHeight > 0;
    }

    public virtual int GetSpecifyHeight()
    {
        return mSpecifyHeight;
    }

    public override bool ParseAttr(string name, string val)
    {
        // 基类
        if (base.ParseAttr(name, val))
            return true;

        // H
        // <BR H="30"/>
        if (name == ATTR_BR_HEIGHT)
        {
            this.mSpecifyHeight = ConvertHelper.StringToInt(val, 0);
            return true;
        }

        return false;
    }
}
