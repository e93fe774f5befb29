using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Set on a track section in the level: the other sections that stay shown while the camera is in
/// this one.
/// </summary>
[Serializable]
public class SectionVision : MonoBehaviour
{
	public List<GameObject> VisibleSections = new List<GameObject>();
}
