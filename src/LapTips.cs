/*
 * Shows one lap tip CoEffect at a time, tracked by mTipEffectID, and removes any previous tip
 * before creating a new one.
 */
using System;
using UnityEngine;

[Serializable]
public class LapTips
{
	public readonly int NO2_LAP = EffectFactory.OP_START_ID + 9;
	public readonly int LAST_LAP = EffectFactory.OP_START_ID + 10;
	private int mTipEffectID = 0;
	
	/// <summary>
	/// A race of one lap gets no tip. The last-lap test comes first, so with maxLap 2 and curLap 2
	/// the last-lap tip is shown rather than the second-lap one.
	/// </summary>
	public virtual void Activate(int curLap, int maxLap)
	{
		if(maxLap == 1)
			return;
		
		if(curLap == maxLap)
		{
			DeleteEffect();
			CreateEffect(LAST_LAP);
		}
		else if(curLap == 2)
		{
			DeleteEffect();
			CreateEffect(NO2_LAP);	
		}
	}
	
	/// <summary>
	/// Each tip is created and destroyed at once. DestroyCoEffect finds it still in the manager's
	/// cache, so it is never ticked.
	/// </summary>
	public virtual void PreCreated()
	{
		CreateEffect(this.NO2_LAP);
		this.DeleteEffect();
		
		CreateEffect(this.LAST_LAP);
		this.DeleteEffect();
	}
	
	public virtual void Deactivate()
	{
		DeleteEffect();
	}
	
	private void CreateEffect(int id)
	{
		CoEffectDesc desc = new CoEffectDesc();
		desc.mTemplateID = id;
		mTipEffectID = EffectManager.Instance().CreateCoEffect(desc);
	}
	
	private void DeleteEffect()
	{
		if(mTipEffectID == 0)
			return;
		
		CoEffect ce = EffectManager.Instance().GetCoEffect(mTipEffectID);
		if(ce != null)
			EffectManager.Instance().DestroyCoEffect(mTipEffectID);
		
		mTipEffectID = 0;
	}
	
}
