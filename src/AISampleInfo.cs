using System;
using UnityEngine;

/// <summary>
/// One point of the AI path: where and how turned a car at balance speed is at mTime.
/// </summary>
[Serializable]
public class AISampleInfo
{
	public float mTime;
	public Vector3 mPosition;
	public Quaternion mRotation = Quaternion.identity;
}
