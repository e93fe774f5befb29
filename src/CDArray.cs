/*
 * Holds an ordered list of config values of mixed kinds, read by index and appended to in order.
 * Getters check the index range, then hand off to the element's own accessor or check its type
 * tag, and give 0 or null on a miss. AddArray and AddTable return the new child so a caller can
 * fill nested structures depth first.
 */
using System.Collections.Generic;
using System;

/// <summary>
/// Array类型数据.
/// </summary>
[Serializable]
public class CDArray : CfgData
{
    /// <summary>
    /// 值数组.
    /// </summary>
    public List<CfgData> mValue;

    /// <summary>
    /// 构造函数.
    /// </summary>
    public CDArray()
    {
        // The list starts empty, so GetNum returns 0 until something is added. The inherited type
        // tag is set to Array so that a parent's GetArray will accept this node.
        mValue = new List<CfgData>();
        mType = ConfigDataType.Array;
    }

    /// <summary>
    /// 获取数据数量.
    /// </summary>
    /// <returns>数据数量.</returns>
    virtual public int GetNum()
    {
        return mValue.Count;
    }

    /// <summary>
    /// 取得浮点数据.
    /// </summary>
    /// <returns>浮点数据,当且仅当序号合法且为浮点数.</returns>
    public virtual float GetFloat(int i)
    {
        // An index outside 0..Count-1 yields 0 rather than an exception. With three elements,
        // GetFloat(3) returns 0, which cannot be told apart from a stored 0.
        if(i >= 0 && i < mValue.Count)
        {
            return mValue[i].GetFloat();
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 取得字符串数据.
    /// </summary>
    /// <returns>字符串数据,当且仅当序号合法且为字符串.</returns>
    public virtual string GetString(int i)
    {
        if(i >= 0 && i < mValue.Count)
        {
            return mValue[i].GetString();
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 取得表数据.
    /// </summary>
    /// <returns>表数据,当且仅当序号合法且为表.</returns>
    virtual public CDTable GetTable(int i)
    {
        if(i >= 0 && i < mValue.Count)
        {
            // The tag is checked first, so an element of another kind gives null.
            return (mValue[i].GetCDType() == ConfigDataType.Table) ? (mValue[i] as CDTable) : null;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 取得数组数据.
    /// </summary>
    /// <returns>数组数据,当且仅当序号合法且类型相符.</returns>
    virtual public CDArray GetArray(int i)
    {
        if(i >= 0 && i < mValue.Count)
        {
            return (mValue[i].GetCDType() == ConfigDataType.Array) ? (mValue[i] as CDArray) : null;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 添加浮点数值(仅在JavaScript解析时使用).
    /// </summary>
    virtual public void AddFloat(float v)
    {
        CDFloat r = new CDFloat();
        r.mValue = v;
        mValue.Add(r as CfgData);
    }

    /// <summary>
    /// 添加字符串数值(仅在JavaScript解析时使用).
    /// </summary>
    virtual public void AddString(string v)
    {
        CDString r = new CDString();
        r.mValue = v;
        mValue.Add(r as CfgData);
    }

    /// <summary>
    /// 添加数组(仅在JavaScript解析时使用).
    /// </summary>
    virtual public CDArray AddArray()
    {
        CDArray r = new CDArray();
        // The child is appended empty and returned so the caller can keep adding into it. Its
        // index is the count before the call.
        mValue.Add(r as CfgData);
        return r;
    }

    /// <summary>
    /// 添加表(仅在JavaScript解析时使用).
    /// </summary>
    virtual public CDTable AddTable()
    {
        CDTable r = new CDTable();
        mValue.Add(r as CfgData);
        return r;
    }
}
