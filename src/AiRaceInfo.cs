/*
 * Declares a serializable subclass of RaceInfo that adds no members of its own.
 */
using System;

#region
using UnityEngine;
#endregion

[Serializable]
public class AiRaceInfo : RaceInfo {

}
