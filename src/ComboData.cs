/*
 * Base state for a combo counter. It starts suspended, and StartCombo moves it to the begin state.
 * Subclasses advance it in Tick and StrikeCombo, and NotifyCombo forwards the count to one
 * registered observer. EndCombo suspends the counter and drops the observer, so the observer must
 * be registered again after each end.
 */
using UnityEngine;
[System.Serializable]
public class ComboData {
	protected float mDeltaTime;
	protected float mComboValue;
	protected EComboState mComboState;
	protected IComboNotify mObserver;
	public ComboData()
	{
		mComboState = EComboState.ECS_Suspend;
	}
	
	public virtual void InitCombo()
	{
		mComboState = EComboState.ECS_Suspend;
		mDeltaTime = 0;
		mComboValue = 0;
	}
	
	public virtual void StartCombo()
	{
		mComboState = EComboState.ECS_Begin;
	}
	public virtual void Tick(float deltaTime)
	{
		
	}
	public virtual void StrikeCombo(float param)
	{

	}
	
	/// <summary>
	/// Unlike InitCombo, this leaves the state unchanged, so a running combo keeps running from
	/// zero.
	/// </summary>
	public virtual void ResetCombo()
	{
		mDeltaTime = 0;
		mComboValue = 0;
	}
	
	public virtual void EndCombo()
	{
		mComboState = EComboState.ECS_Suspend;
		UnRegisterObserver();
	}
	
	public virtual void RegisterObserver(IComboNotify observer)
	{
		mObserver = observer;
	}
	
	public virtual void UnRegisterObserver()
	{
		mObserver = null;
	}
	protected virtual void NotifyCombo(EComboType comboType,float param)
	{
		if(mObserver != null)
		{
			mObserver.NotifyComboType(comboType,param);
		}
	}
}
