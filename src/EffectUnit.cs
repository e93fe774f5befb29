/*
 * Groups the CarEffect instances of one effect type and drives them together, skipping null slots
 * and doing nothing when the array is null.
 */
using System;
using UnityEngine;

[System.Serializable]
public class EffectUnit
{
public int mEffectType;
public CarEffect[] mEffects;

public @EffectUnit()
{
}

public virtual void  Terminate (){
	if( mEffects == null ) 
	{
		return;	
	}
	
	for( int i=0; i<mEffects.Length; ++i )
	{
		if( mEffects[ i ] != null )
		{
			mEffects[ i ].Terminate();	
		}
		
	}
	// Dropping the array makes every later call on this unit return at once.
	mEffects = null;  
}


/// <summary>
/// Sets the same lifetime on every effect without restarting any clock.
/// </summary>
public virtual void  UpdateEffectTime ( float  liftTime  ){
    if( mEffects == null ) {
        return;
    }
    for ( int i=0; i<mEffects.Length; ++i )
    {
        if (mEffects[ i ] != null)
        {
            mEffects [ i ].mLifeTime = liftTime;
        }
    }
}



public virtual void  Play (){

	if(mEffects == null)
	{
		return;
	}
	
	for( int i=0; i<mEffects.Length; ++i ){
		if( mEffects[ i ] != null ){
			// ReBorn runs before SetShow, so a SpeedUpEffect still sees itself hidden and resets
			// its fade.
			mEffects[ i ].ReBorn();
			
			if( !mEffects[ i ].IsShow() ){
				mEffects[ i ].SetShow( true );	
			}
		}		
	}	
}

public virtual void  Stop (){
	if( mEffects == null ) {
		return;	
	}
			
	for( int i=0; i<mEffects.Length; ++i ){
		if( mEffects[ i ] != null ){	
			// Clocks are reset on stop as well, so a later Play starts from zero.
			mEffects[ i ].ReBorn();
			
			if( mEffects[ i ].IsShow() ){
                mEffects[i].SetShow(false);
            }
		}		
	}
}
}
