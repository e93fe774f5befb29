using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the grid slots (config/startpoints/NAME): one row a slot, ID {x,y,z} {eulerX,eulerY,eulerZ},
/// the position being the offset from checkpoint 0 (x to the side, z ahead).
/// </summary>
[Serializable]
public class StartPointReader : MoveItemPointReader
{
	public new virtual StartPoint[] Load(string path)
	{
		TextAsset asset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		if (!asset)
		{
			Debug.LogError("Missing startpoints " + path);
			return new StartPoint[0];
		}
		List<StartPoint> list = new List<StartPoint>();
		foreach (string line in asset.text.Split('\n'))
		{
			mCurReadString = line.Trim();
			if (mCurReadString.Length == 0 || mCurReadString.StartsWith("#") || mCurReadString.IndexOf('=') >= 0) continue;
			StartPoint sp = new StartPoint();
			sp.mID = ReadInt();
			sp.mPoint = ReadVector();
			sp.mRotation = Quaternion.Euler(ReadVector());
			sp.SetDefaultPoint(sp.mPoint);
			list.Add(sp);
		}
		list.Sort((a, b) => a.mID.CompareTo(b.mID));
		return list.ToArray();
	}
}
