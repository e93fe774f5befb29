/*
 * Counts overtakes chained within 30 seconds. Tick adds up the time since the last strike. A
 * strike inside the window resets the timer, adds one and notifies. A late strike zeroes both the
 * count and the timer without notifying.
 */
using UnityEngine;
[System.Serializable]
public class CraftSurpassData : ComboData {
	protected float mMaxOverTime;
	public CraftSurpassData()
	{
		mMaxOverTime = 30.0f;
	}
	
	
	public override void StartCombo(){
		base.StartCombo();
	}
	public override void StrikeCombo(float param)
	{
		if(EComboState.ECS_Begin != mComboState)
			return;
		if(mDeltaTime <= mMaxOverTime)
		{
			// Restart the timer, so the next overtake must come within
			// 30 seconds of this one.
			mDeltaTime = 0;
			mComboValue += 1;
			NotifyCombo(EComboType.ECT_CraftSurpass,mComboValue);
		}else
		{
			ResetCombo();
		}
	}
	public override void Tick(float deltaTime){
		if(EComboState.ECS_Begin != mComboState)
			return;
		mDeltaTime += deltaTime;
	}
	public override void EndCombo()
	{
		base.EndCombo();
		mComboValue = 0;
		mDeltaTime = 0;
	}
}
