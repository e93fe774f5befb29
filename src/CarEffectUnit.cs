/*
 * Serializable holder for an array of EffectUnit entries and nothing else.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CarEffectUnit
{
public EffectUnit[] mUnits;

public @CarEffectUnit()
{
}
}
