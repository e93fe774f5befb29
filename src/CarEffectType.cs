/*
 * Fixed list of three car effect types; GetIndex maps a type's int value to its slot in LIST, or
 * -1 when it is not listed.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CarEffectType
{
[NonSerialized]
public static ECAR_EFFECT_TYPE[] LIST = new ECAR_EFFECT_TYPE[] { ECAR_EFFECT_TYPE.SpeedUp, ECAR_EFFECT_TYPE.SceneSpeedUp, ECAR_EFFECT_TYPE.SmallJet } ;

public static int GetCount()
{
    return LIST.Length;
}

public static int GetIndex(int type )
{
    for( int i=0; i<LIST.Length; ++i ){
        if( type == (int)LIST[ i ] ){
            return i;
        }
    }
    return -1;
}
}
