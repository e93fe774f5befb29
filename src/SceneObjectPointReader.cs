using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads a level's scene-object points from a text asset, one row a point:
///   ID TemplateID {x,y,z} {eulerX,eulerY,eulerZ}
/// Lines holding '=' (headers) and lines starting with '#' are skipped. A missing file gives null,
/// since a level may have no such points.
/// </summary>
[Serializable]
public class SceneObjectPointReader : MoveItemPointReader
{
	public new virtual SceneObjectPoint[] Load(string path)
	{
		TextAsset asset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		if (!asset) return null;
		List<SceneObjectPoint> list = new List<SceneObjectPoint>();
		foreach (string line in asset.text.Split('\n'))
		{
			mCurReadString = line.Trim();
			if (mCurReadString.Length == 0 || mCurReadString.StartsWith("#") || mCurReadString.IndexOf('=') >= 0) continue;
			SceneObjectPoint sop = new SceneObjectPoint();
			sop.mID = ReadInt();
			sop.mTemplateID = ReadInt();
			sop.mPoint = ReadVector();
			sop.mRotation = Quaternion.Euler(ReadVector());
			list.Add(sop);
		}
		return list.ToArray();
	}
}
