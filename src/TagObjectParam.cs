using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-object numbers set on a tagged scene object in the level; the trigger reads them in order.
/// </summary>
[Serializable]
public class TagObjectParam : MonoBehaviour
{
	public List<float> mParamFloat = new List<float>();
}
