/*
 * Condition element that checks a numbered condition on each update and forces the owning effect
 * to finish when the condition no longer holds. The condition code and its parameter come from
 * float config values truncated to int. Code 1 means the up key must stay held, with the parameter
 * giving the actor id to watch; any other code makes the update do nothing.
 */
using System;
using UnityEngine;
using Boo.Lang;



// 触发条件
[System.Serializable]
public class CEECondition : CoEffectElement
{

    //----------------------------------------------------------------------
    // 成员。
    protected	int		mCondition;
	protected	int		mConditionParam;


	//----------------------------------------------------------------------
    // 构造函数。
    public CEECondition( CoEffect owner ) : base( owner )
    {
    }

    //----------------------------------------------------------------------
    // Method : InternalInitialize
    // Intro  : 内部初始化。
    //----------------------------------------------------------------------
    public override bool InternalInitialize( CDTable cfg , CoEffectDesc desc )
    {
        // The cast truncates toward zero, so a config value of 1.9 still selects condition 1.
        mCondition		= ( int )cfg.GetFloat( "Condition" );
		mConditionParam = ( int )cfg.GetFloat( "ConditionParam" );

        return true;
    }

    //----------------------------------------------------------------------
    // Method : InternalUpdate
    // Intro  : 内部更新。
    //----------------------------------------------------------------------
    public override void InternalUpdate( float deltaTime )
    {
		switch( mCondition )
		{
		case 1:	// 一直按住上键
			CheckHoldUpKey();
			break;
		}
    }

	//----------------------------------------------------------------------
	// Method : CheckHoldUpKey
	// Intro  : 一直按住上键。
	//----------------------------------------------------------------------
	protected virtual void CheckHoldUpKey()
	{
		// For condition 1 the parameter is used as an actor id.
		CoEffectActor effectActor = GetActor( mConditionParam );
		// Only the host player's input is checked. For other players, or when the actor, craft or
		// controller is missing, the effect keeps running.
		if( effectActor != null && effectActor.GetPlayer() != null && effectActor.GetPlayer().IsHost() )
		{
			CraftBase craft = effectActor.GetPlayer().GetPlayerCraft();
			if( craft != null )
			{
				ControllerBase controller = craft.GetController();
				if( controller != null && !controller.mIsUpKeyDown )
				{
					// Releasing the up key ends the whole owning effect, not just this element.
					mOwner.ForceFinish();
				}
			}
		}
	}

	//----------------------------------------------------------------------
	// Method : Activate
	// Intro  : 激活。
	//----------------------------------------------------------------------
	public override void Activate()
	{
	}

	//----------------------------------------------------------------------
	// Method : Deactivate
	// Intro  : 反激活。
	//----------------------------------------------------------------------
	public override void Deactivate()
	{
	}

}
