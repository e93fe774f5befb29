/*
 * Base of the markup elements. It holds the element's type, its Name attribute and an optional
 * key/value table filled from the Param attribute. Subclasses set their type in the constructor
 * and override ParseAttr, calling this version first so Name and Param are handled for every
 * element type. ParseValue returns false here, so an element takes no body value unless a subclass
 * accepts one. The typed GetParam helpers read from that table and fall back to a default.
 */
using System;
using System.Text;

[Serializable]
public class XMElement
{
    //----------常量
    protected static readonly char ATTR_VAL_SPLIT = ',';     // "num,num"格式的属性参数间隔符
    protected static readonly char ATTR_VAL_PARAM_SPLIT = ';';     // "num:str;num:str;num:str"格式的属性参数间隔符
    protected static readonly char ATTR_VAL_PARAMVAL_SPLIT = ':';     // "num:str"格式的属性参数间隔符
    protected const string ATTR_VAL_NO = "no";      // 值类型
    protected const string ATTR_VAL_YES = "yes";     // 值类型
    protected const string ATTR_VAL_AUTO = "auto";     // 值类型

    //----------属性
    private const string ATTR_NAME = "Name";
    private const string ATTR_PARAM = "Param";

    //----------公开定义
    [Serializable]
    public enum EType
    {
        Unknow,
        Text,
        TextStyle,
        Image,
        BR,
        TextBtn,
        ImageBtn,
        Item,
    }

    //----------私有数据
    private string mName;

    private EType mType;

    /// <summary>
    /// Stays null until a Param attribute with at least one "key:value" pair has been parsed.
    /// </summary>
    protected PDTable mParam;

    //----------公开方法
    public XMElement()
    {
        mName = string.Empty;
        mType = EType.Unknow;
        mParam = null;
    }

    public virtual EType GetEleType()
    {
        return mType;
    }

    public virtual string GetName()
    {
        return mName;
    }

    /// <summary>
    /// Returns true when the attribute was consumed, so overrides stop at the first handler that
    /// accepts it.
    /// </summary>
    public virtual bool ParseAttr(string name, string val)
    {
        if (name == ATTR_NAME)
        {
            mName = val;
            return true;
        }

        if (name == ATTR_PARAM)
        {
            ParseParam(val);
            return true;
        }

        return false;
    }

    public virtual bool ParseValue(string val)
    {
        return false;
    }

    //----------保护方法
    // 仅供从XMParser类型中构造
    protected virtual void SetEleType(EType type)
    {
        mType = type;
    }

    public virtual PDTable GetParam()
    {
        return mParam;
    }

    public virtual bool IsValidParam()
    {
        return mParam != null;
    }

    public virtual string GetParam_String(string key)
    {
        return mParam == null ? string.Empty : mParam.GetString(key);
    }

    /// <summary>
    /// A missing table, missing key or empty text gives defaultVal; otherwise ConvertHelper does
    /// the conversion with the same default.
    /// </summary>
    public virtual int GetParam_Int32(string key, int defaultVal)
    {
        string val = GetParam_String(key);
        return string.IsNullOrEmpty(val) ? defaultVal : ConvertHelper.StringToInt(val, defaultVal);
    }

    public virtual uint GetParam_UInt32(string key, uint defaultVal)
    {
        string val = GetParam_String(key);
        return string.IsNullOrEmpty(val) ? defaultVal : ConvertHelper.StringToUInt(val, defaultVal);
    }

    public virtual float GetParam_Float(string key, float defaultVal)
    {
        string val = GetParam_String(key);
        return string.IsNullOrEmpty(val) ? defaultVal : ConvertHelper.StringToFloat(val, defaultVal);
    }

    protected virtual PDTable CreateAndGetParam()
    {
        if (mParam == null) mParam = new PDTable();
        return mParam;
    }

    /// <summary>
    /// Splits on ';' and hands each piece on, so "a:1;b:2" stores a=1 and b=2, while the empty
    /// piece in "a:1;;" is skipped.
    /// </summary>
    protected virtual void ParseParam(string val)
    {
        if (string.IsNullOrEmpty(val)) return;

        string[] words0 = val.Split(ATTR_VAL_PARAM_SPLIT);
        if (words0 == null) return;

        for (int i = 0; i < words0.Length; i++)
        {
            ParseParamValue(words0[i]);
        }
    }

    // 一个";"分割的参数区间以":"分隔"key:value"
    protected virtual void ParseParamValue(string paramStr)
    {
        if (string.IsNullOrEmpty(paramStr)) return;

        // Splits at the first ':' only, so "a:b:c" stores key "a" with value "b:c". A piece
        // without ':' is ignored.
        int indexOf = paramStr.IndexOf(ATTR_VAL_PARAMVAL_SPLIT);
        if (indexOf == -1) return;

        // ":x" yields an empty key and "k:" an empty value; both are still stored.
        string key = string.Empty;
        if (indexOf > 0)
        {	// 有key
            key = paramStr.Substring(0, indexOf);
        }

        int valuelen = paramStr.Length - (indexOf + 1);
        string value = string.Empty;
        if (valuelen > 0)
        {	// 有value
            value = paramStr.Substring((indexOf + 1), valuelen);
        }

        // 保存
        PDTable paramData = CreateAndGetParam();
        if (paramData != null) paramData.SetString(key, value);
    }

}
