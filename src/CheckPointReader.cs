/*
 * Turns a level's checkpoint text asset into CheckPoint records sorted by ID, and keeps its
 * key=integer header lines for later lookup. Load walks the lines and skips blank and # lines. A
 * line with '=' past its first character feeds mHeader. Any other line is read field by field
 * through the inherited cursor: mCurReadString with ReadInt, ReadVector and ReadIntArray. The
 * start, final and count getters only return what the last Load stored, so Load must run first.
 * Close empties the header before the base cleanup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads a level's checkpoints from a text asset (config/checkpoints/NAME):
///   CheckPoint=N, StartCheckPoint=ID, FinalCheckPoint=ID header lines, then one row a checkpoint:
///   ID {x,y,z} {eulerX,eulerY,eulerZ} {next,...} {prev,...}
/// </summary>
[Serializable]
public class CheckPointReader : MoveItemPointReader
{
	protected Dictionary<string, int> mHeader = new Dictionary<string, int>();
	protected int mCount;

	public new virtual CheckPoint[] Load(string path)
	{
		TextAsset asset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		if (!asset)
		{
			Debug.LogError("Missing checkpoints " + path);
			return null;
		}
		List<CheckPoint> list = new List<CheckPoint>();
		foreach (string line in asset.text.Split('\n'))
		{
			mCurReadString = line.Trim();
			if (mCurReadString.Length == 0 || mCurReadString.StartsWith("#")) continue;
			int eq = mCurReadString.IndexOf('=');
			if (eq > 0)
			{
				// Convert.ToInt32 throws on a value that is not an integer; a repeated key keeps
				// its last value.
				mHeader[mCurReadString.Substring(0, eq).Trim()] = Convert.ToInt32(mCurReadString.Substring(eq + 1).Trim());
				continue;
			}
			CheckPoint cp = new CheckPoint();
			cp.mID = ReadInt();
			cp.mPoint = ReadVector();
			cp.mRotation = Quaternion.Euler(ReadVector());
			cp.mNextPoint = ReadIds();
			cp.mPrevPoint = ReadIds();
			list.Add(cp);
		}
		list.Sort((a, b) => a.mID.CompareTo(b.mID));
		mCount = list.Count;
		return list.ToArray();
	}

	protected int[] ReadIds()
	{
		if (mCurReadString.Length == 0) return new int[0];
		int[] ids = ReadIntArray();
		return ids == null || (ids.Length == 1 && mItemString.Length == 0) ? new int[0] : ids;
	}

	protected int GetHeader(string key)
	{
		int value;
		return mHeader.TryGetValue(key, out value) ? value : 0;
	}

	public virtual int LoadFinalCheckPointFromResource(string path) { return GetHeader("FinalCheckPoint"); }
	public virtual int LoadStartCheckPointFromResource(string path) { return GetHeader("StartCheckPoint"); }
	public virtual int GetCheckPointCount() { return mCount; }

	public override void Close()
	{
		mHeader.Clear();
		base.Close();
	}
}
