using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

using Debug = PELNEVELDebug;

/// <summary>
/// All keys in Game plays the roll of encryption or authentication.
/// In FendaVex, a key is just a string. 
/// </summary>
[Serializable]
public class PELNEVELKeysManager 
{
    //
    // Instance of PELNEVELKeysManager. 
    //
    [NonSerialized]
    static PELNEVELKeysManager mInstance;
    /// <summary>
    /// A path relative to whatever root the Csv reader resolves. If the file can't be read, no keys
    /// load.
    /// </summary>
    private readonly string KEY_CONFIG = "config/KeyStone/KeyStone.csv";
    private Dictionary<int, string> mDictKeys = new Dictionary<int, string>();
    static PELNEVELKeysManager()
    {
    }
    public PELNEVELKeysManager()
    {
        LoadTable();
    }
    //
    // Only one instance allowed in a application
    //
    public static PELNEVELKeysManager Instance()
    {
        // Created lazily on first use, and the table loads only in that constructor, so the CSV is
        // read once per run.
        if (mInstance == null) mInstance = new PELNEVELKeysManager();

        return mInstance;
    }
    public virtual string GetKeys(int id)
    {
        // An unknown id yields an empty string rather than an exception.
        return mDictKeys.ContainsKey(id) ? mDictKeys[id] : string.Empty;
    }
    private void LoadTable()
    {
        Csv stream = new Csv(KEY_CONFIG);
        
        if (!stream.CanRead()) return;    
                          
		while (stream.CanRead())
		{
			int    id   = stream.ReadInt();
			string skey = stream.ReadString();
            
            
            // For duplicate ids, the first row in the file wins and later rows are ignored.
            if (!mDictKeys.ContainsKey(id)) mDictKeys.Add(id, skey);
            
            // Advances even after a skipped duplicate, so the loop keeps moving through the file.
            stream.NextLine();
        }
		stream.Close (); 
        stream = null;
    }
}
