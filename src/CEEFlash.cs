/*
 * Flash element that starts a flash on the effect actor when activated and stops it when
 * deactivated. It reads no config and does nothing per frame. The two calls pair up only if the
 * actor id resolves at both times.
 */
using System;
using UnityEngine;
using Boo.Lang;



// 闪光
[System.Serializable]
public class CEEFlash : CoEffectElement
{
	//----------------------------------------------------------------------
	// 构造函数。
	public CEEFlash( CoEffect owner ) : base( owner )
	{
	}

	//----------------------------------------------------------------------
	// Method : InternalInitialize
	// Intro  : 内部初始化。
	//----------------------------------------------------------------------
	public override bool InternalInitialize( CDTable cfg , CoEffectDesc desc )
	{
		return true;
	}

	//----------------------------------------------------------------------
	// Method : InternalUpdate
	// Intro  : 内部更新。
	//----------------------------------------------------------------------
	public override void InternalUpdate( float deltaTime )
	{
	}

	//----------------------------------------------------------------------
	// Method : Activate
	// Intro  : 激活。
	//----------------------------------------------------------------------
	public override void Activate()
	{
		// If the actor cannot be found, activation does nothing rather than raising an error.
		CoEffectActor effectActor = GetActor( mEffectActorID );
		if( effectActor != null )
		{
			effectActor.StartFlash();
		}
	}

	//----------------------------------------------------------------------
	// Method : Deactivate
	// Intro  : 反激活。
	//----------------------------------------------------------------------
	public override void Deactivate()
	{
		// The actor is looked up again rather than cached, so the stop goes to whichever actor the
		// id resolves to at this moment.
		CoEffectActor effectActor = GetActor( mEffectActorID );
		if( effectActor != null )
		{
			effectActor.StopFlash();
		}
	}

}
