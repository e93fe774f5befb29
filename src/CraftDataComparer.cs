/*
 * Orders craft records by ascending ID, e.g. IDs 3 and 7 give -1.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[Serializable]
public class CraftDataComparer : IComparer<CraftData>
{
	public virtual int Compare( CraftData a, CraftData b )
	{
		if (a.GetID() != b.GetID())
			return a.GetID()>b.GetID() ? 1 : -1;
		
		return 0;
	}
}
