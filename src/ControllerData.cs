/*
 * Plain record of one frame's input state: held-key flags, trigger flags, a stored joystick
 * position, and the previous states of drift, nitro, the four directional item slots and the
 * direction control. The constructor and ResetData set every field to false, 0 or Vector2.zero,
 * and Clone copies every field from another instance. A new field must be added to all three to be
 * reset and saved along with the rest.
 */
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class ControllerData
{
	/// <summary>
	/// CEECondition reads this flag and finishes its effect when it is false for the host player.
	/// </summary>
	public bool mIsUpKeyDown;
	public bool mIsDownKeyDown;
	public bool mIsLeftKeyDown;
	public bool mIsRightKeyDown;
	public bool mIsZKeyDown;
	
	public bool mIsZKeyDownTrigger;
	public bool mIsShiftKeyDown;
	public bool mIsLeftKeyDownTrigger;
	public bool mIsRightKeyDownTrigger;
	public bool mIsUpKeyDownTrigger;
	public bool mIsUpKeyUpTrigger;
	public bool mIsShiftKeyDownTrigger;
	public bool mIsCtrlKeyDownTrigger;
	public bool mIsCtrlKeyUpTrigger;
	public bool mIsTabKeyDownTrigger;
	
	/// <summary>
	/// Kept alongside the key flags, and zeroed and copied with them.
	/// </summary>
	public Vector2 mOldJSPos;
	
	public bool mOldZStatus;
	
	//漂移是否按下
	public bool mOldDriftStatus;
	//N20是否按下
	public bool mOldN2oStatus;
	//前进道具是否激活
	public int mOldRocketUp;
	//后退道具是否激活
	public int mOldRocketDown;
	//左道具是否激活
	public int mOldRocketLeft;
	//右道具是否激活
	public int mOldRocketRight;
	
	
	//方向控制按键状态
	public int mOldCtrlStatus;
	//方向控制按键状态
	public int mCtrlStatus;
	
	/// <summary>
	/// Every field is set explicitly here, and ResetData repeats the same values, so a reset
	/// controller matches a new one.
	/// </summary>
	public ControllerData () {
		//------------------------------------------------
		//按键控制
		//------------------------------------------------
		mIsUpKeyDown = false;
		mIsDownKeyDown = false;
		mIsLeftKeyDown = false;
		mIsRightKeyDown = false;
		mIsZKeyDown = false;
		mIsZKeyDownTrigger = false;
		mIsShiftKeyDown = false;
		mIsLeftKeyDownTrigger = false;
		mIsRightKeyDownTrigger = false;
		mIsUpKeyDownTrigger = false;
		mIsUpKeyUpTrigger = false;
		mIsShiftKeyDownTrigger = false;
		mIsCtrlKeyDownTrigger = false;
		mIsCtrlKeyUpTrigger = false;
		mIsTabKeyDownTrigger = false;
		
		//------------------------------------------------
		//ps3控制手柄
		//------------------------------------------------
		mOldJSPos = Vector2.zero;
		//------------------------------------------------
		//console控制
		//------------------------------------------------
		mOldZStatus = false;
		
		//------------------------------------------------
		//道具控制
		//------------------------------------------------
		mOldDriftStatus = false;
		// The item-related previous states are two bools and four ints (up, down, left and right
		// slots), all cleared to false or 0.
		mOldN2oStatus = false;
		mOldRocketUp = 0;
		mOldRocketDown = 0;
		mOldRocketLeft = 0;
		mOldRocketRight = 0;
		//------------------------------------------------
		//苹果操控
		//------------------------------------------------
		mOldCtrlStatus = 0;
		mCtrlStatus = 0;
	}
	
	//重置控制器上的数据
	public virtual void ResetData () {
		// Clears the held flags, trigger flags and stored previous states together, so nothing
		// carries over after a reset.
		mIsUpKeyDown = false;
		mIsDownKeyDown = false;
		mIsLeftKeyDown = false;
		mIsRightKeyDown = false;
		mIsZKeyDown = false;
		mIsZKeyDownTrigger = false;
		mIsShiftKeyDown = false;
		mIsLeftKeyDownTrigger = false;
		mIsRightKeyDownTrigger = false;
		mIsUpKeyDownTrigger = false;
		mIsUpKeyUpTrigger = false;
		mIsShiftKeyDownTrigger = false;
		mIsCtrlKeyDownTrigger = false;
		mIsCtrlKeyUpTrigger = false;
		mIsTabKeyDownTrigger = false;
		
		//------------------------------------------------
		//ps3控制手柄
		//------------------------------------------------
		mOldJSPos = Vector2.zero;
		//------------------------------------------------
		//手柄数据控制
		//------------------------------------------------
		mOldZStatus = false;
		
		//------------------------------------------------
		//道具控制
		//------------------------------------------------
		mOldDriftStatus = false;
		mOldN2oStatus = false;
		mOldRocketUp = 0;
		mOldRocketDown = 0;
		mOldRocketLeft = 0;
		mOldRocketRight = 0;
		
		//------------------------------------------------
		//苹果操控
		//------------------------------------------------
		mOldCtrlStatus = 0;
		mCtrlStatus = 0;
	}
	
	//克隆其它控制器数据
	public virtual void Clone ( ControllerData other ) {
		// Copies field by field, so other must not be null. Vector2 is a struct, so mOldJSPos is
		// copied by value and later changes to other do not affect this instance.
		mIsUpKeyDown = other.mIsUpKeyDown;
		mIsDownKeyDown = other.mIsDownKeyDown;
		mIsLeftKeyDown = other.mIsLeftKeyDown;
		mIsRightKeyDown = other.mIsRightKeyDown;
		mIsZKeyDown = other.mIsZKeyDown;
		mIsZKeyDownTrigger = other.mIsZKeyDownTrigger;
		
		mIsShiftKeyDown = other.mIsShiftKeyDown;
		mIsLeftKeyDownTrigger = other.mIsLeftKeyDownTrigger;
		mIsRightKeyDownTrigger = other.mIsRightKeyDownTrigger;
		mIsUpKeyDownTrigger = other.mIsUpKeyDownTrigger;
		mIsUpKeyUpTrigger = other.mIsUpKeyUpTrigger;
		mIsShiftKeyDownTrigger = other.mIsShiftKeyDownTrigger;
		mIsCtrlKeyDownTrigger = other.mIsCtrlKeyDownTrigger;
		mIsCtrlKeyUpTrigger = other.mIsCtrlKeyUpTrigger;
		mIsTabKeyDownTrigger = other.mIsTabKeyDownTrigger;
		
		//------------------------------------------------
		//ps3控制手柄
		//------------------------------------------------
		mOldJSPos = other.mOldJSPos;
		//------------------------------------------------
		//手柄数据控制
		//------------------------------------------------
		mOldZStatus = other.mOldZStatus;
		
		//------------------------------------------------
		//道具控制
		//------------------------------------------------
		mOldDriftStatus = other.mOldDriftStatus;
		mOldN2oStatus = other.mOldN2oStatus;
		mOldRocketUp = other.mOldRocketUp;
		mOldRocketDown = other.mOldRocketDown;
		mOldRocketLeft = other.mOldRocketLeft;
		mOldRocketRight = other.mOldRocketRight;
		
		//------------------------------------------------
		//苹果操控
		//------------------------------------------------
		mOldCtrlStatus = other.mOldCtrlStatus;
		mCtrlStatus = other.mCtrlStatus;
	}
}
