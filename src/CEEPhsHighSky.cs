/*
 * Element that switches the effect actor into its high-sky mode while active and back out on
 * deactivation. Its own header describes this as a temporary presentation during movement at an
 * upward view. It reads no config and has no per-frame work.
 */
using System;
using UnityEngine;
using Boo.Lang;



// 在仰视角移动过程中的临时表现
[System.Serializable]
public class CEEPhsHighSky : CoEffectElement
{

	//----------------------------------------------------------------------
	// 构造函数。
	public CEEPhsHighSky( CoEffect owner ) : base( owner )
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
		CoEffectActor effectActor = GetActor( mEffectActorID );
		if( effectActor == null )
			return;
		// Enable and disable each re-resolve the actor by mEffectActorID, so both lookups must
		// succeed for the mode to be turned off again.
		effectActor.EnableHighSky();
	}

	//----------------------------------------------------------------------
	// Method : Deactivate
	// Intro  : 反激活。
	//----------------------------------------------------------------------
	public override void Deactivate()
	{
		CoEffectActor effectActor = GetActor( mEffectActorID );
		if( effectActor == null )
			return;
		effectActor.DisableHighSky();
	}

}
