/*
 * Loads prop templates from a config table and owns the live Prop instances. Initialize reads each
 * row into a PropTemplate keyed by its ID. CreateProp builds a prop from a template and a PropDesc
 * under a new counter id. Update ticks every live prop. DestroyProp and Reset terminate props and
 * drop them. Finished props stay in the map until one of those two removes them.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[Serializable]
public class PropManager: Singleton<PropManager>
{
	protected Dictionary<int, PropTemplate> mPropTemplates;
	protected Dictionary<uint, Prop> mProps;
	protected uint mPropCounter;
	
	public PropManager() {
		mPropTemplates = new Dictionary<int, PropTemplate>();
		mProps = new Dictionary<uint, Prop>();
	}
	
	public virtual void PropMgr()
	{
		Initialize();
	}
	
	public virtual void Reset()
	{
		Dictionary<uint, Prop>.Enumerator enumerator = mProps.GetEnumerator();
		
		while (enumerator.MoveNext())
			enumerator.Current.Value.Terminate();
		
		mProps.Clear();
		
		// The counter restarts, so ids issued after Reset repeat earlier ones; the first prop
		// after Reset gets id 1 again.
		mPropCounter = 0;
	}
	
	public virtual bool Initialize()
	{
		CDArray asset = ConfigManager.Instance().GetCDArray(PropFactory.mKeyStr, typeof(PropFactory).Name);
		// If the table is missing, Initialize returns false and loads no templates.
		if (RuntimeServices.EqualityOperator(asset, null))
			return false;
		
		for (int i = 0; i < asset.GetNum(); i++)
		{
			CDTable rowAsset = asset.GetTable(i);
			if (RuntimeServices.EqualityOperator(rowAsset, null))
				continue;
			 
			// The ID is stored as a float and truncated. Rows with ID 0 are skipped, and for
			// repeated IDs the first row wins.
			int templateID = (int)rowAsset.GetFloat("ID");
			if (templateID == 0 || mPropTemplates.ContainsKey(templateID))
				continue;
			
			PropTemplate propTemp = new PropTemplate();
			
			// 公共属性			    
			propTemp.mID = templateID;
			propTemp.mName = rowAsset.GetString("Name");
			propTemp.mIcon = rowAsset.GetString("Icon");
			propTemp.mMutexType = (int)rowAsset.GetFloat("MutexType");
			propTemp.mMutexPriority = (int)rowAsset.GetFloat("MutexPriority");
			propTemp.mForbidTriggerCondition = (int)rowAsset.GetFloat("ForbidTriggerCondition");
			propTemp.mForceStopCondition = (int)rowAsset.GetFloat("ForceStopCondition");
			propTemp.mPipelineType = (int)rowAsset.GetFloat("PipelineType");

			// 瞄准属性			    
			propTemp.mAimEffectTemplateID = (int)rowAsset.GetFloat("AimEffectID");
			propTemp.mAbleRange = rowAsset.GetFloat("AbleRange");
			propTemp.mAIMissChance = rowAsset.GetFloat("AIMissChance");
			
			// 执行属性			    
			propTemp.mProcessEffectTemplateID = (int)rowAsset.GetFloat("ProcessEffectID");
			propTemp.mEffectParamInt0 = (int)rowAsset.GetFloat("EffectParamInt0");
			propTemp.mEffectParamFloat0 = rowAsset.GetFloat("EffectParamFloat0");
			propTemp.mTriggerFrequence = rowAsset.GetFloat("TriggerFrequence");
			propTemp.mTriggerSubPropID = (int)rowAsset.GetFloat("TriggerSubPropID");
			propTemp.mTargetType = (int)rowAsset.GetFloat("TargetType");
				
			mPropTemplates.Add(propTemp.mID, propTemp);
		}
		
		return true;
	}
	
	public virtual bool Terminate()
	{
		Reset();
		
		return true;
	}
	
	public virtual void Update(float deltaTime)
	{
		// Props must not be added or removed during this loop, because changing a Dictionary while
		// enumerating it throws InvalidOperationException.
		Dictionary<uint, Prop>.Enumerator enumerator = mProps.GetEnumerator();
		
		while (enumerator.MoveNext())
		{
			KeyValuePair<uint, Prop> pair = enumerator.Current;
			pair.Value.Update(deltaTime);
		}
	}
	
	public virtual Prop CreateProp(PropDesc desc)
	{
		// An unknown template id returns null and creates nothing.
		if (!mPropTemplates.ContainsKey(desc.mTemplateID))
			return null;
		
		PropTemplate template = mPropTemplates[desc.mTemplateID];
		
		// Because of the pre-increment, the first prop gets id 1, so 0 is never issued.
		Prop prop = new Prop(++mPropCounter);
		prop.Initialize(desc, template);
		mProps.Add(mPropCounter, prop);
		
		return prop;
	}
	
	public virtual void DestroyProp(Prop prop)
	{
		if (RuntimeServices.EqualityOperator(prop, null))
			return;
			
		// Props not owned here, or already destroyed, are ignored.
		if (!mProps.ContainsKey(prop.GetID()))
			return;
		
		mProps[prop.GetID()].Terminate();
		mProps.Remove(prop.GetID());
	}
	
	public virtual PropTemplate GetPropTemplate(int id)
	{
		return (!mPropTemplates.ContainsKey(id)) ? null : mPropTemplates[id];
	}
}
