/*
 * Controller base that adds match flags and a one-slot save area to the input-state fields.
 * PushData copies the current input state into a private ControllerData, and PopData copies it
 * back. Saves do not nest: a second push overwrites the first. ProcessControll passes each frame
 * to HandleControll, which subclasses override.
 */
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class ControllerBase : ControllerData
{
	private ControllerData mPushControllerData;
	protected bool		   mFinishMatch;
	protected bool    	   mUsingItem;
	private bool mWaitForStart;
	
	public ControllerBase ()
			: base ()
	{
		mPushControllerData = new ControllerData();
	}
	
	//处理控制(子类)
	public virtual void ProcessControll ( float deltaTime ) {
		HandleControll( deltaTime );
	}
	
	public virtual void InitTarget () {
		
	}
	
	//处理具体控制
	protected virtual void HandleControll ( float deltaTime ) {
	}
	
	public virtual void PushData () {
		mPushControllerData.Clone( this );
	}
	
	public virtual void PopData () {
		Clone( mPushControllerData );
	}
	
	//当前等待开始状态
	public virtual void SetWaitForStart ( bool wait ) {
		mWaitForStart = wait;
	}
	
	//设置完成撞线状态
	public virtual void SetFinishMatch ( bool finish ) {
		mFinishMatch = finish;
	}
	
	public virtual bool IsFinishMatch () {
		return mFinishMatch;
	}
	
	//设置正在使用道具的状态
	public virtual void SetUsingItem ( bool usingItem ) {
		mUsingItem = usingItem;
	}
	
	public virtual bool IsUsingItem () {
		return mUsingItem;
	}
	
	public virtual bool IsWaitForStart () {
		return mWaitForStart;
	}

	/// <summary>
	/// Builds a car-physics controller from this object's current state.
	/// </summary>
	public virtual CarPhy.CarController CopyToCarController()
	{
		return new CarPhy.CarController( this );
	}
}
