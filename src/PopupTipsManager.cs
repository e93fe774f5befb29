/*
 * Queues popup tip effects and shows them one at a time. Add enqueues a template id. Update,
 * called each frame, creates the next queued effect through EffectManager when nothing is showing.
 * When the current effect is gone or finished, Update moves to the next tip in the same call.
 * Clear, which OnDestroyScene also reaches, destroys the effect being shown and empties the queue.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PopupTips
{
	/// <summary>
	/// Template id used to create the effect; mEffectInstId holds the instance id that
	/// EffectManager returns for it.
	/// </summary>
	private int mEffectTempId;
	private int mEffectInstId;
	
	public PopupTips(int id)
	{
		mEffectTempId = id;
	}

	public virtual void SetTempId(int id)
	{
		mEffectTempId = id;
	}
	
	public virtual int GetTempId()
	{
		return mEffectTempId;
	}
	
	public virtual void SetInstId(int id)
	{
		mEffectInstId = id;
	}
	
	public virtual int GetInstId()
	{
		return mEffectInstId;
	}
}



[Serializable]
public class PopupTipsManager : Singleton<PopupTipsManager> 
{
	
	private List<PopupTips> mTipsList;
	private PopupTips mCurTip;
	
	public PopupTipsManager()
	{
		mTipsList = new List<PopupTips>();
	}
	
	public virtual void OnDestroyScene()
	{
		Clear();
	}
	
	public virtual void Clear()
	{
		if(mCurTip != null)
		{
			CoEffect effect = Singleton<EffectManager>.Instance().GetCoEffect(mCurTip.GetInstId());
				
			if (effect != null)
					Singleton<EffectManager>.Instance().DestroyCoEffect(mCurTip.GetInstId());

			mCurTip = null;
		}
		
		mTipsList.Clear();
	}
	
	public virtual void Add(int id)
	{
		PopupTips tips = new PopupTips(id);
		mTipsList.Add(tips);
	}
	
	public virtual void Update(float deltaTime) 
	{
		if(mCurTip != null)
		{
			CoEffect effect = Singleton<EffectManager>.Instance().GetCoEffect(mCurTip.GetInstId());
				
			// A null lookup counts as done, so an effect destroyed elsewhere does not stall the
			// queue.
			if (effect == null || effect.IsFinished())
			{
					mCurTip = null;
					PopupNext();
			}
		}
		else
			PopupNext();
	}
	
	private void PopupNext()
	{
		// First in, first out: the oldest added tip is shown first.
		if (mTipsList.Count > 0)
		{
			PopupTips tip = mTipsList[0];
			mTipsList.RemoveAt(0);
			
			CoEffectDesc effectDesc = new CoEffectDesc();
					effectDesc.mTemplateID = tip.GetTempId();
					
			int id = Singleton<EffectManager>.Instance().CreateCoEffect(effectDesc);
				
			tip.SetInstId(id);
			
			mCurTip = tip;
		}
	}
}
