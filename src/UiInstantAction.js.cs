/*
 * Three actions that take effect in a single Update: showing the target control, hiding it, or
 * putting it at a fixed position. Each has a Create factory. Each reads mTarget directly, so the
 * target must be bound by the base start before Update runs.
 */
using System;
using UnityEngine;

[Serializable]
public class UiShow : UiInstantAction
{
	//------------------------------------------------------------
	//! Create
	//------------------------------------------------------------
	public static UiShow Create()
	{
		UiShow pShow = new UiShow();
				
		return pShow;
	}
	
	//------------------------------------------------------------
	//! Update
	//------------------------------------------------------------
	public override void Update(float deltaTime)
	{
		// There is no null check, so calling Update before a target is bound throws
		// NullReferenceException.
		mTarget.Show();
	}
}

[Serializable]
public class UiHide : UiInstantAction
{
	//------------------------------------------------------------
	//! Create
	//------------------------------------------------------------
	public static UiHide Create()
	{
		UiHide pHide = new UiHide();
				
		return pHide;
	}
	
	//------------------------------------------------------------
	//! Update
	//------------------------------------------------------------
	public override void Update(float deltaTime)
	{
		mTarget.Hide();
	}
}

[Serializable]
public class UiPlace : UiInstantAction
{
	/// <summary>
	/// Absolute position to apply; it stays at the origin if InitWithPlacePos is never called.
	/// </summary>
	protected Vector2 mPlacePos;

	public UiPlace() {
		mPlacePos = Vector2.zero;
	}
	
	//------------------------------------------------------------
	//! Create
	//------------------------------------------------------------
	public static UiPlace Create(Vector2 placePos)
	{
		UiPlace pPlace;
		
		pPlace = new UiPlace();
		pPlace.InitWithPlacePos(placePos);
	
		return pPlace;
	}

	public virtual bool InitWithPlacePos(Vector2 placePos)
	{
		mPlacePos = placePos;
		// Any position is accepted and the method always returns true.
		return true;
	}

	//------------------------------------------------------------
	//! Update
	//------------------------------------------------------------
	public override void Update(float deltaTime)
	{
		// The progress value is ignored; every Update sets the same absolute position.
		mTarget.SetPos(mPlacePos);
	}
}
