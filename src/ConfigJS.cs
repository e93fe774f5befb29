/*
 * Answers configuration lookups from three factory objects built in the constructor. The file
 * argument chooses which factory is consulted, and the key is then looked up in that factory's
 * dictionary for the requested value type (float, string, table or array). Each getter returns
 * null when the file name matches none of the three names or when the key is absent, so callers
 * must check for null.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class ConfigJS : Config
{    
	protected EffectFactory				mEffectFactory;
    protected PropFactory               mPropFactory;
    protected SceneObjectFactory        mSOFactory;

	/// <summary>
	/// All three factories are created here and kept for the object's lifetime; every getter reads
	/// from these same instances.
	/// </summary>
	public ConfigJS()
	{
        
        mEffectFactory = new EffectFactory();
        mPropFactory = new PropFactory();
        mSOFactory = new SceneObjectFactory();
    }

    public override CDFloat GetCDFloat( string  key, string file )
    {
       
        // string.Equals compares ordinally and is case-sensitive, so "effectfactory" matches no
        // branch and the method returns null. A null file throws NullReferenceException before any
        // dictionary is touched.
        if( file.Equals("EffectFactory") ) 
        {
			// ContainsKey is checked first so that a missing key returns null instead of throwing
			// KeyNotFoundException from the indexer.
			if (mEffectFactory.mCDFloats.ContainsKey(key)) return mEffectFactory.mCDFloats[key];
		}
        else if (file.Equals("PropFactory"))
        {
            if (mPropFactory.mCDFloats.ContainsKey(key)) return mPropFactory.mCDFloats[key];
        }
        else if (file.Equals("SceneObjectFactory"))
        {
            if (mSOFactory.mCDFloats.ContainsKey(key)) return mSOFactory.mCDFloats[key];
        }
        return null;
        
    }

    public override CDString GetCDString(string key, string file)
    {
        if (file.Equals("EffectFactory"))
        {
          
            if (mEffectFactory.mCDStrings.ContainsKey(key)) return mEffectFactory.mCDStrings[key];
        }
        else if (file.Equals("PropFactory"))
        {
            if (mPropFactory.mCDStrings.ContainsKey(key)) return mPropFactory.mCDStrings[key];
        }
        else if (file.Equals("SceneObjectFactory"))
        {
            if (mSOFactory.mCDStrings.ContainsKey(key)) return mSOFactory.mCDStrings[key];
        }
        return null;
    }

    public override CDTable GetCDTable(string key, string file)
    {
        
        if (file.Equals("EffectFactory"))
        {
         
            if (mEffectFactory.mCDTables.ContainsKey(key)) return mEffectFactory.mCDTables[key];
        }
        else if (file.Equals("PropFactory"))
        {
            if (mPropFactory.mCDTables.ContainsKey(key)) return mPropFactory.mCDTables[key];
        }
        else if (file.Equals("SceneObjectFactory"))
        {
            if (mSOFactory.mCDTables.ContainsKey(key)) return mSOFactory.mCDTables[key];
        }
        return null;
       
    }

    public override CDArray GetCDArray(string key, string file)
    {
        if (file.Equals("EffectFactory"))
        {
           
            if (mEffectFactory.mCDArrays.ContainsKey(key)) return mEffectFactory.mCDArrays[key];
        }
        else if (file.Equals("PropFactory"))
        {
            if (mPropFactory.mCDArrays.ContainsKey(key)) return mPropFactory.mCDArrays[key];
        }
        else if (file.Equals("SceneObjectFactory"))
        {
            if (mSOFactory.mCDArrays.ContainsKey(key)) return mSOFactory.mCDArrays[key];

        }
        return null;        
    }     

   

}
