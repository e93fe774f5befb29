/*
 * Reads a four-part version and a platform id once from a CSV config when the lazily created
 * singleton is built, and serves them to callers. If the CSV cannot be read, all parts and the
 * platform id stay at zero.
 */
using System;
using UnityEngine;

[Serializable]
public class VersionManager
{
	[NonSerialized]
	readonly string VERSION_CONFIG = "config/Version/Version.csv";

	[NonSerialized]
	readonly UInt32 VERSION_LENGTH = 4;

	static VersionManager mInstance;
	byte[] mVersion;
	UInt32 mPlatformId;
	string mPackageName;
	
	public VersionManager()
	{
		mVersion = new byte[VERSION_LENGTH];
		LoadVersion();
	}
	
	public static VersionManager Instance()
	{
		if (null ==  mInstance)
			mInstance = new VersionManager();
		return mInstance;
	}

	public virtual void SetPackageName( string packageName)
	{
		mPackageName = packageName;
	}

	public virtual string GetPackageName()
	{
		return mPackageName;
	}

	public virtual byte[] GetVersion()
	{
		return mVersion;
	}

	public virtual string GetVersionString()
	{
		// The parts are joined as decimal numbers without separators, so 1, 2, 0, 5 gives "1205".
		return mVersion[0] + "" + mVersion[1] + "" + mVersion[2] + "" +	mVersion[3];
	}

	public virtual UInt32 GetPlatformId()
	{
		return mPlatformId;
	}
	
	void LoadVersion()
	{
		Csv csv = new Csv( VERSION_CONFIG );
		if (csv.CanRead())
		{
			// Convert.ToByte throws OverflowException for any value outside 0 to 255.
			mVersion[0] = Convert.ToByte( csv.ReadInt());
			mVersion[1] = Convert.ToByte( csv.ReadInt());
			mVersion[2] = Convert.ToByte( csv.ReadInt());
			mVersion[3] = Convert.ToByte( csv.ReadInt());

			mPlatformId = csv.ReadUInt();
		}
		csv.Close();
		csv = null;
	}
}
