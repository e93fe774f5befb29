/*
 * Mutable holder for a player's current zone object, so the manager can swap it while enumerating
 * its dictionary.
 */
using System;
using UnityEngine;

[Serializable]
public class ZOWrapper
{
	public ZoneObject mZO;
	
	public ZOWrapper ()
	{
		
	}
}
