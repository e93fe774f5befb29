using System;
using UnityEngine;

/// <summary>
/// One placement read from a level's scene-object point file: the template to create and where.
/// </summary>
[Serializable]
public class SceneObjectPoint
{
	public int mID;
	public int mTemplateID;
	public Vector3 mPoint;
	public Quaternion mRotation = Quaternion.identity;
}
