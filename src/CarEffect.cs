/*
 * Wraps one effect GameObject with a lifetime: SetNative binds it and runs the Init hook, AttachTo
 * parents it using stored local transform values, ReBorn restarts the clock, and Update hides it
 * once the clock reaches mLifeTime.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CarEffect
{
public GameObject mNativeObj;
public Transform mParent;
public Vector3 mLocalPosition;
public Quaternion mLocalRotation;
public Vector3 mLocalScale;
public float mLifeTime;
public float mCurrentLifeTime;

public  @CarEffect()
{
    mLocalScale = Vector3.one;
}
public virtual void  Terminate (){
	SetShow ( false );
	// Requires a bound object; the effect is hidden and then detached from its parent.
	mNativeObj.transform.parent = null;
}
public virtual void  SetNative ( GameObject  obj  ){
	mNativeObj = obj;
	Init();
}
public virtual bool  IsShow (){
	return mNativeObj && mNativeObj.active;
}
public virtual void  ReBorn (){
	mCurrentLifeTime = 0;
}
public virtual void  Update ( float  deltaTime  ){
	if( !IsShow() ){
		return;
	}		
	// check if current life time
	if( mCurrentLifeTime >= mLifeTime ){
		// The check runs before the increment, so with mLifeTime 1 and steps of 0.5 the effect
		// hides on the third call, when the clock reads 1.
		SetShow( false );
	}
	mCurrentLifeTime += deltaTime;
}
public virtual void  SetShow ( bool  show  ){
	if( mNativeObj ){
		mNativeObj.SetActiveRecursively( show );
	}		
}
public virtual void  AttachTo ( Transform  parent  ){

	// mNativeObj must be set first; the stored local position, rotation and scale are applied
	// after parenting so they are relative to the new parent.
	Transform transForm = mNativeObj.transform;

	mParent = parent;
	transForm.parent = mParent;

	transForm.localPosition = mLocalPosition;
	transForm.localRotation = mLocalRotation;
	transForm.localScale = mLocalScale;
	
}
protected virtual void  Init (){
}
}
