/*
 * Component holding colors keyed by material name, which the clone effect reads to restore
 * material emission.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;


[System.Serializable]
public class ColorData : MonoBehaviour
{
	public Dictionary<string, Color> colors;

	public ColorData()
	{
	}

	public virtual void Main()
	{
	}
}
