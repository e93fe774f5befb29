/*
 * Maps string keys to config values of mixed kinds, with one value per key. Readers look up the
 * key and either defer to the stored value's accessor or check its type tag, giving 0 or null when
 * the key is absent. The add methods never replace an entry. Scalar adds skip a key that is
 * already taken. AddArray and AddTable return the existing container of that kind, or null if the
 * key holds another kind, so repeated calls with one key build into the same child.
 */
using System.Collections.Generic;
using System;

/// <summary>
/// Table类型数据.
/// </summary>
[Serializable]
public class CDTable : CfgData
{
    /// <summary>
    /// 数据值对.
    /// </summary>
    public Dictionary<string, CfgData> mValue;

    /// <summary>
    /// 构造函数.
    /// </summary>
    public CDTable()
    {
        // Starts empty and tags itself Table, which is the tag a parent's GetTable checks.
        mValue = new Dictionary<string, CfgData>();
        mType = ConfigDataType.Table;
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
    /// <returns>浮点数据,当且仅当数据存在且类型相符可用.</returns>
    public virtual float GetFloat(string key)
    {
        // A null key makes ContainsKey throw ArgumentNullException. A missing key returns 0, the
        // same as a stored 0.
        if (mValue.ContainsKey(key))
        {
            return mValue[key].GetFloat();
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 取得字符串数据.
    /// </summary>
    /// <returns>字符串数据,当且仅当数据存在且类型相符可用.</returns>
    public virtual string GetString(string key)
    {
        if (mValue.ContainsKey(key))
        {
            return mValue[key].GetString();
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 取得表数据.
    /// </summary>
    /// <returns>表数据,当且仅当数据存在且类型相符可用.</returns>
    virtual public CDTable GetTable(string key)
    {
        if (mValue.ContainsKey(key))
        {
            return (mValue[key].GetCDType() == ConfigDataType.Table) ? (mValue[key] as CDTable) : null;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 取得数组数据.
    /// </summary>
    /// <returns>数组数据,当且仅当数据存在且类型相符可用.</returns>
    virtual public CDArray GetArray(string key)
    {
        if (mValue.ContainsKey(key))
        {
            return (mValue[key].GetCDType() == ConfigDataType.Array) ? (mValue[key] as CDArray) : null;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 添加浮点数值.
    /// </summary>
    virtual public void AddFloat(string k, float v)
    {
        // The first value wins: adding speed as 1 and then as 2 leaves 1, and no error is
        // reported.
        if (mValue.ContainsKey(k))
        {
            return;
        }
        CDFloat r = new CDFloat();
        r.mValue = v;
        mValue.Add(k, r as CfgData);
    }

    /// <summary>
    /// 添加字符串数值.
    /// </summary>
    virtual public void AddString(string k, string v)
    {
        if (mValue.ContainsKey(k))
        {
            return;
        }
        CDString r = new CDString();
        r.mValue = v;
        mValue.Add(k, r as CfgData);
    }

    /// <summary>
    /// 添加数组.
    /// </summary>
    virtual public CDArray AddArray(string k)
    {
        if (mValue.ContainsKey(k))
        {
            // Reusing a container of the matching kind lets a parser add into one child across
            // calls. A key that holds a float, string or table gives null here, so callers must
            // check the result before use.
            return (mValue[k].GetCDType() != ConfigDataType.Array) ? null : (mValue[k] as CDArray);
        }
        else
        {
            CDArray r = new CDArray();
            mValue.Add(k, r as CfgData);
            return r;
        }
    }

    /// <summary>
    /// 添加表.
    /// </summary>
    virtual public CDTable AddTable(string k)
    {
        if (mValue.ContainsKey(k))
        {
            return (mValue[k].GetCDType() != ConfigDataType.Table) ? null : (mValue[k] as CDTable);
        }
        else
        {
            CDTable r = new CDTable();
            mValue.Add(k, r as CfgData);
            return r;
        }
    }
}
