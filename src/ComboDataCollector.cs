/*
 * A lazily created single holder that passes each combo call to one crash counter, one drift
 * counter and one surpass counter, in that order. The counters ignore ticks and strikes until
 * StartCombo. EndCombo drops the shared observer, so RegisterObserver must follow each end. Game
 * events map onto the counters: a crash resets the crash count, drifting strikes the drift
 * counter, a drift end resets it, and a surpass strikes the surpass counter.
 */
using UnityEngine;
[System.Serializable]
public class ComboDataCollector {
	[System.NonSerialized]
	static private ComboDataCollector mInstance;
	private CraftCrashData mCraftCrashData;
	private CraftDriftData mCraftDriftData;
	private CraftSurpassData mCraftSurpassData;
	public ComboDataCollector()
	{
		mCraftCrashData = new CraftCrashData();
		mCraftDriftData = new CraftDriftData();
		mCraftSurpassData = new CraftSurpassData();
	}
	
	static public ComboDataCollector Instance()
	{
		if(mInstance == null)mInstance = new ComboDataCollector();
		return mInstance;
	}
	
	public virtual void InitCollector()
	{
		mCraftCrashData.InitCombo();
		mCraftDriftData.InitCombo();
		mCraftSurpassData.InitCombo();
	}
	
	public virtual void StartCombo()
	{
		mCraftCrashData.StartCombo();
		mCraftDriftData.StartCombo();
		mCraftSurpassData.StartCombo();
		Debug.LogWarning("StartCombo");
	}
	public virtual void Tick(float deltaTime)
	{
		mCraftCrashData.Tick(deltaTime);
		mCraftDriftData.Tick(deltaTime);
		mCraftSurpassData.Tick(deltaTime);
	}
	
	public virtual void EndCombo()
	{
		mCraftCrashData.EndCombo();
		mCraftDriftData.EndCombo();
		mCraftSurpassData.EndCombo();
	}
	
	public virtual void RegisterObserver(IComboNotify observer)
	{
		mCraftCrashData.RegisterObserver(observer);
		mCraftDriftData.RegisterObserver(observer);
		mCraftSurpassData.RegisterObserver(observer);
	}
	
	public virtual void UnRegisterObserver()
	{
		mCraftCrashData.UnRegisterObserver();
		mCraftDriftData.UnRegisterObserver();
		mCraftSurpassData.UnRegisterObserver();
	}
	/// <summary>
	/// A crash zeroes the crash counter's time and count but does not suspend it, so counting
	/// starts again at once.
	/// </summary>
	public virtual void OnCraftCrash()
	{
		mCraftCrashData.ResetCombo();
	}
	
	public virtual void OnCraftDrifting(float param)
	{
		mCraftDriftData.StrikeCombo(param);
	}
	public virtual void OnCraftDriftEnd()
	{
		mCraftDriftData.ResetCombo();
	}
	public virtual void OnCraftSurpass()
	{
		// The surpass counter ignores its parameter, so 0 is passed only to fill the argument.
		mCraftSurpassData.StrikeCombo(0);
	}
}
