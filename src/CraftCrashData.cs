/*
 * Counts crash-free stretches of time. While begun, Tick adds up time, and each time the total
 * reaches five seconds a strike adds one to the count and notifies the observer.
 */
using UnityEngine;
[System.Serializable]
public class CraftCrashData : ComboData {
	protected float mMaxOverTime;
	public CraftCrashData()
	{
		mMaxOverTime = 5.0f;
	}
	
	
	public override void StartCombo(){
		base.StartCombo();
	}
	public override void Tick(float deltaTime){
		if(EComboState.ECS_Begin != mComboState)
			return;
		mDeltaTime += deltaTime;
		if(mDeltaTime >= mMaxOverTime)
		   StrikeCombo(0);
	}
	public override void StrikeCombo(float param)
	{
		if(EComboState.ECS_Begin != mComboState)
			return;
		// Subtracting the window keeps the overshoot, so 5.2 s leaves 0.2 s toward the next
		// strike.
		mDeltaTime -= mMaxOverTime;
		mComboValue += 1;
		NotifyCombo(EComboType.ECT_CraftCrash,mComboValue);
	}
	
	public override void EndCombo()
	{
		base.EndCombo();
		mComboValue = 0;
		mDeltaTime = 0;
	}
}
