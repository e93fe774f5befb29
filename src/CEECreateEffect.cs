/*
 * Spawns a second composite effect when activated and, if configured, ends it again on
 * deactivation. Activate builds a CoEffectDesc from the configured template id. For the executor
 * and target actor ids it adds runtime parameters naming each actor's type and id; a player takes
 * precedence over a scene object, and an actor that is neither adds nothing. The instance id
 * returned by the manager is kept so Deactivate can look the spawned effect up and force it to
 * finish.
 */
using System;
using UnityEngine;
using Boo.Lang;



// 创建特效
[System.Serializable]
public class CEECreateEffect : CoEffectElement
{


    //----------------------------------------------------------------------
    // 成员。
    protected	int			mCoEffectTemplateID;	// 模板ID
    protected	int			mExecutorID;			// 执行体ID
    protected	int			mTargetID;				// 目标体ID
    protected	bool		mDestroyWhenDeactivate;	// 退出激活状态的时候，直接销毁

    /// <summary>
    /// Instance id returned by EffectManager.CreateCoEffect; Deactivate uses it to find the spawned
    /// effect.
    /// </summary>
    protected	int			mCoEffectInstanceD;

    //----------------------------------------------------------------------
    // 构造函数。
    public CEECreateEffect( CoEffect owner ) : base( owner )
    {
    }

    //----------------------------------------------------------------------
    // Method : InternalInitialize
    // Intro  : 内部初始化。
    //----------------------------------------------------------------------
    public override bool InternalInitialize( CDTable cfg , CoEffectDesc desc )
    {
        mCoEffectTemplateID		= ( int )cfg.GetFloat( "EffectTemplateID" );
        mExecutorID				= ( int )cfg.GetFloat( "ExecutorID" );
        mTargetID				= ( int )cfg.GetFloat( "TargetID" );
        // Any nonzero value enables the forced finish on deactivate. A value of 0 leaves the
        // spawned effect running.
        mDestroyWhenDeactivate	= cfg.GetFloat( "DestroyWhenDeactivate" ) != 0;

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
		//----------------------------------------------------------------------
		// 创建CoEffectDesc。
		CoEffectDesc desc = new CoEffectDesc();

		desc.mTemplateID = mCoEffectTemplateID;

		CoEffectActor executor = GetActor( mExecutorID );
		if( executor != null )
		{
			if( executor.GetPlayer() != null )
			{
				// Player actors are identified by player id; the type entry tells which kind of id
				// the id entry holds.
				desc.mRTParamInt.Add( "RTTI_EAExecutorType0" , ( int )EAActorType.Player );
				desc.mRTParamUInt.Add( "RTTI_EAExecutorID0" , ( uint )executor.GetPlayer().GetPlayerId() );			
			}
			else if( executor.GetSceneObject() != null )
			{
				desc.mRTParamInt.Add( "RTTI_EAExecutorType0" , ( int )EAActorType.SceneObject );
				// Scene objects are identified by their Unity instance id, stored as uint.
				desc.mRTParamUInt.Add( "RTTI_EAExecutorID0" , ( uint )executor.GetSceneObject().GetInstanceID() );			
			}
		}

		// The target is resolved the same way as the executor, under keys that say Target instead
		// of Executor.
		CoEffectActor target = GetActor( mTargetID );
		if( target != null )
		{
			if( target.GetPlayer() != null )
			{
				desc.mRTParamInt.Add( "RTTI_EATargetType0" , ( int )EAActorType.Player );
				desc.mRTParamUInt.Add( "RTTI_EATargetID0" , ( uint )target.GetPlayer().GetPlayerId() );
			}
			else if( target.GetSceneObject() != null )
			{
				desc.mRTParamInt.Add( "RTTI_EATargetType0" , ( int )EAActorType.SceneObject );
				desc.mRTParamUInt.Add( "RTTI_EATargetID0" , ( uint )target.GetSceneObject().GetInstanceID() );			
			}
		}

		// Each activation overwrites the stored id, so Deactivate can only finish the most
		// recently spawned effect.
		mCoEffectInstanceD = EffectManager.Instance().CreateCoEffect( desc );
	}

	//----------------------------------------------------------------------
	// Method : Deactivate
	// Intro  : 反激活。
	//----------------------------------------------------------------------
	public override void Deactivate()
	{
		if( mDestroyWhenDeactivate )
		{
			// If the lookup returns null, there is nothing to finish.
			CoEffect coEffect = EffectManager.Instance().GetCoEffect( mCoEffectInstanceD );
			if( coEffect != null )
			{
				coEffect.ForceFinish();
			}
		}
	}

}
