/*
 * Distance fade for DAAlpha1 objects: opaque within 3 units, invisible beyond 15.
 */
using System;

using UnityEngine;

[Serializable]
public class TODAAlpha1 : TODAAlpha
{
	
	public   TODAAlpha1()
	{
		this.mTag = "DAAlpha1";
		this.mDistCeil = 15f;
		this.mDistFloor = 3f;
	}
}
