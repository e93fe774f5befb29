/*
 * Holds one serializable configuration value whose kind is recorded in mType. CDFloat and CDString
 * set that tag in their constructors. The base GetFloat and GetString downcast to the matching
 * subclass when the tag agrees, and otherwise fall back to 0 or null.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class CfgData
{
    
    /// <summary>
    /// Type tag that the getters read. The base constructor leaves it Undefined, so a plain CfgData
    /// answers 0 and null.
    /// </summary>
    public ConfigDataType													mType;
  	
	public CfgData()
    {
        mType = ConfigDataType.Undefined;
    }   
	
	public virtual float GetFloat()
    {
        if (mType == ConfigDataType.Float)
        {
            CDFloat val = this as CDFloat;
            return val.Get();
        }        
        return 0 ;
    }

    public virtual string GetString()
    {
        if (mType == ConfigDataType.String)
        {
            CDString val = this as CDString;
            return val.Get();
        }
        return null;
    }

    public virtual ConfigDataType GetCDType()
    {
        return mType;
    }
    
}

[System.Serializable]
public class CDFloat : CfgData
{
    
    public float mValue;
    
    public CDFloat()
    {
        mType = ConfigDataType.Float;
    }

    public virtual float Get()
    {
        return mValue;
    }

}

[System.Serializable]
public class CDString : CfgData
{
    
    public string mValue;
    
    public CDString()
    {
        mValue = string.Empty;
        mType = ConfigDataType.String;
    }

    public virtual string Get()
    {
        return mValue;
    }

}
