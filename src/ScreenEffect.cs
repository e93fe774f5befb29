/// <summary>
/// Base for an overlay effect with a life cycle: UpdateAll calls Activate on the first live update,
/// counts elapsed time for LimitTime effects, runs DoUpdate, and calls Deactivate on the update
/// where the effect dies. Example: a life of 2 with updates of 0.5 ends on the fourth update, after
/// that update's DoUpdate.
/// </summary>
[System.Serializable]
public class ScreenEffect {
	protected EScreenEffectLife mLifeType;
	protected float mLifeTime;
	protected float mPassLifeTime;
	protected bool mIsLive;
	protected bool mIsAutoDelete;
	protected bool mIsStarted;
	protected UnityRenderer mRenderer;
	
	public ScreenEffect()
	{
		mLifeType = EScreenEffectLife.Alway;
		mIsLive = true;
		mIsAutoDelete = true;
		mRenderer = new UnityRenderer();
	}

	protected virtual UnityRenderer GetRenderer()
	{
		return mRenderer;
	}
	public virtual void UpdateAll(float deltaTime)
	{
		if (!IsLive()) return;
		
		if (!mIsStarted)
		{
			Activate();
			mIsStarted = true;
		}
		
		if (mLifeType == EScreenEffectLife.LimitTime)
		{
			mPassLifeTime += deltaTime;
			
			if (mPassLifeTime >= mLifeTime) mIsLive = false;
		}
		
		DoUpdate(deltaTime);
		
		if (!mIsLive) Deactivate();
	}
	
	protected virtual void Activate()
	{
	}
	
	protected virtual void Deactivate()
	{
	}
	
	protected virtual void DoUpdate(float deltaTime)
	{
	}
	
	public virtual void DoRender()
	{
		if (!IsLive()) return;
		if (mRenderer != null) mRenderer.DoRender();
	}
	
	public virtual bool IsLive() { return mIsLive; }
	/// <summary>
	/// Resets neither the elapsed time nor the started flag, so a revived effect is not activated
	/// again, and a LimitTime effect revived without ResetPassTime dies on its next update.
	/// </summary>
	public virtual void Born()
	{
		if (!mIsLive) mIsLive = true;
	}
	public virtual void Die()
	{
		if (mIsLive)
		{
			mIsLive = false;
			Deactivate();
		}
	}
	
	public virtual bool IsAutoDelete() { return mIsAutoDelete; }
	public virtual void SetAutoDelete(bool autoDel) { mIsAutoDelete = autoDel; }
	public virtual void SetLifeType(EScreenEffectLife type) { mLifeType = type; }
	public virtual void SetLifeTime(float time) { mLifeTime = time; }
	public virtual void ResetPassTime() { mPassLifeTime = 0; }
}
