/*
 * Defines how typed configuration values are looked up by a key and a source name; every lookup
 * here returns null, so a subclass must supply real data.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class Config
{
   
    public Config()
    {
        
    }     
    
    public virtual CDFloat GetCDFloat(string key, string file)
    {
        return null;
    }

    public virtual CDString GetCDString(string key, string file)
    {
        return null;
    }    

    public virtual CDTable  GetCDTable(string key, string file)
    {
        return null;
    }      

    public virtual CDArray  GetCDArray(string key, string file)
    {
        return null;        
    }

}
