/*
 * Builds a drift score. Tick stores the latest frame time, and each drift strike adds that time
 * multiplied by the parameter. For example, 0.02 s at parameter 50 adds 1, and then the observer
 * is notified.
 */
using UnityEngine;
[System.Serializable]
public class CraftDriftData : ComboData {
	
	public CraftDriftData()
	{
	}
	
	public override void StartCombo(){
		base.StartCombo();
	}
	public override void StrikeCombo(float param)
	{
		if(EComboState.ECS_Begin != mComboState)
			return;
		mComboValue += mDeltaTime*param;
		NotifyCombo(EComboType.ECT_CraftDrift,mComboValue);
	}
	public override void Tick(float deltaTime){
		if(EComboState.ECS_Begin != mComboState)
			return;
		mDeltaTime = deltaTime;
	}
	public override void EndCombo()
	{
		base.EndCombo();
		mComboValue = 0;
		mDeltaTime = 0;
	}
}
