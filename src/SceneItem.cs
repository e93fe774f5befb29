using System;
using UnityEngine;

/// <summary>
/// One item placed on the track by RandomSceneItemManager, with its spinner when it has one.
/// </summary>
[Serializable]
public class SceneItem
{
	public GameObject mGameObject;
	public autoRotate mAutoRotate;
}
