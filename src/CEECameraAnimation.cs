/*
 * Camera animation element of a composite effect: on initialization it reads a camera name and an
 * animation name from its config table into two strings. Its per-frame, activate and deactivate
 * hooks are empty overrides.
 */
using System;
using UnityEngine;
using Boo.Lang;



// 摄像机动画
[System.Serializable]
public class CEECameraAnimation : CoEffectElement
{

    //----------------------------------------------------------------------
    // 成员。
    protected	string		mSource;
    protected	string		mAnimation;

    protected	GameObject	mAnimator;
    protected	GameObject	mCameraObject;
    
    // 构造函数。
    public CEECameraAnimation( CoEffect owner ) : base( owner )
    {
        // Both names start empty, so they hold a defined value before InternalInitialize runs.
        mSource		= String.Empty;
        mAnimation	= String.Empty;
    }

    //----------------------------------------------------------------------
    // Method : InternalInitialize
    // Intro  : 内部初始化。
    //----------------------------------------------------------------------
    public override bool InternalInitialize( CDTable cfg , CoEffectDesc desc )
    {
        // Reads the "Camera" and "Animation" keys. The method returns true unconditionally, so no
        // value read here can make initialization fail.
        mSource		= cfg.GetString( "Camera" );
        mAnimation	= cfg.GetString( "Animation" );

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
	}

	//----------------------------------------------------------------------
	// Method : Deactivate
	// Intro  : 反激活。
	//----------------------------------------------------------------------
	public override void Deactivate()
	{
	}

}
