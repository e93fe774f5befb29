/*
 * CarEffect subclass whose SetShow override toggles the bound object recursively, just as the base
 * does.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GetItemEffect : CarEffect
{
public  @GetItemEffect()
{
}
public override void  SetShow ( bool  show  ){
	if( mNativeObj ){
		mNativeObj.SetActiveRecursively( show );
	}		
}
}
