/*
 * Tracks two kinds of visual effects: prefab-backed Effect objects keyed by generated id, some
 * with a lifetime, and CoEffect objects built from a description. Update is called with the
 * frame's deltaTime. It ages lifetime effects and deletes expired ones, then runs UpdateCoEffects.
 * New CoEffects wait in a cache dictionary and join the running dictionary at the next update.
 * Lookups and destruction check both dictionaries. Ids start at 1, so callers treat 0 as failure.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public  class EffectManager : Singleton<EffectManager> {
	/// <summary>
	/// Last Effect id handed out; GenerateObjectId pre-increments it, so the first id is 1.
	/// </summary>
	private   int mEffectIdSuite;
	
	private   Dictionary<int, Effect> mEffectList; // store all the alive effect, mid, mEffect
	
	/// <summary>
	/// Subset of mEffectList entries that Update ages and deletes once mCurrentLifeTime reaches
	/// mLifeTime.
	/// </summary>
	private   List<Effect> mLifeTimeEffectList; // store all the effect which has life time
	
		//CoEffect
		private 	Int32 				mCEIDGenerator=0; 
		private  	Dictionary<Int32, CoEffect> 	mCoEffects = null;
		/// <summary>
		/// CoEffects created since the last UpdateCoEffects, kept apart so that creating one while
		/// mCoEffects is being enumerated does not change that dictionary.
		/// </summary>
		private   Dictionary<Int32, CoEffect>  mCoEffectsCache = null;
					
	
		public	EffectManager () :base() {
				mEffectList   = new Dictionary<int, Effect>();
				mLifeTimeEffectList    = new List<Effect>();
			
			mCoEffects = new Dictionary<Int32, CoEffect>();
			mCoEffectsCache = new Dictionary<Int32, CoEffect>();
		}
	
	public virtual Effect CreateEffect (string name )
		{
			EffectData data = Singleton<EffectDataManager>.Instance().GetDataByName(name);
			if(data == null)
			{
				Debug.LogError("EffectManager: can not found effect: "+name);
				return null;
			}
			
			return _CreateEffect(data);
		}
	
	
	public virtual Effect CreateEffect (int id )
		{
			EffectData data = Singleton<EffectDataManager>.Instance().GetData(id);
			if(data == null)
			{
				Debug.LogError("EffectManager: can not found effect: "+id);
				return null;
			}
			
			return _CreateEffect(data);
		}
	
	
		/// <summary>
		/// Registers the new Effect in mEffectList only, not in the lifetime list. Returns null and
		/// registers nothing if the id is already taken or the prefab fails to load. Each call
		/// consumes an id, even on failure.
		/// </summary>
		private   Effect _CreateEffect(EffectData effectData){
		
			int id = GenerateObjectId();
			
			if(mEffectList.ContainsKey(id))
			{
				Debug.Log("EffectManager: ID overflow!!");
				return null;
			}
			
			GameObject go = ObjectLoader.LoadGameObject(effectData.mPrefabPath);
			if(!go)
			{
				Debug.LogError("EffectManager: can not create effect: "+effectData.mPrefabPath);
				return null;
			}
			
			Effect effect = new Effect();
			
			effect.mID = id;
			effect.mNativeObj = go;
			effect.mLocalPosition = Vector3.zero;
			effect.mLocalRotation = Quaternion.identity;
			effect.mLocalScale = Vector3.one;
			
			mEffectList[id] = effect;
			
			return effect;
			
		}
	
	
	public virtual void DeleteEffect (Effect effect ){
			DeleteEffect(effect.mID);
		}
	
	/// <summary>
	/// Terminates the effect, destroys its GameObject and removes it from both lists; an unknown id
	/// is only logged.
	/// </summary>
	public   virtual void DeleteEffect(int effectID) {
			if( ! mEffectList.ContainsKey(effectID) )
			{
				Debug.Log("EffectManager: can't find ID:"+effectID+" effect!");
				return;
			}
			
			Effect e =  mEffectList[effectID];
			e.Terminate();
			UnityEngine.Object.Destroy(e.mNativeObj);
			
			mEffectList.Remove(effectID);
			mLifeTimeEffectList.Remove(e);
			
		}
	
	
	/// <summary>
	/// Returns the effect id, or 0 if creation failed. The normal becomes a rotation through
	/// ObjectBase.Vector3ToQuaternion.
	/// </summary>
	public virtual int CreateLifeTimeEffect (string name , Vector3 pos , Vector3 normal , float lifeTime )
		{
			Effect effect = CreateEffect(name);
			if(effect!=null)
			{
				effect.mNativeObj.transform.position = pos;
				effect.mNativeObj.transform.rotation = ObjectBase.Vector3ToQuaternion( normal );
				
				effect.mLifeTime = lifeTime;
				mLifeTimeEffectList.Add(effect);
				
				return effect.mID;
			}
			
			return 0;
		}
	
	
	public virtual Effect GetEffect (int id ) {
			if( ! mEffectList.ContainsKey(id) )
				return null;
			return mEffectList[id];
		}
	
	
	/// <summary>
	/// Clears both Effect collections without calling Terminate or Destroy on the entries;
	/// CoEffects are left for OnDestroyScene to purge.
	/// </summary>
	public virtual void OnChangeScene ()
		{
			mEffectList.Clear();
			mLifeTimeEffectList.Clear();
		}
	
	
	public virtual void OnDestroyScene () {
			
			PurgeCoEffects();
			
	}
	
	
		/// <summary>
		/// Indices of expired entries are gathered first, then removed in descending order, so each
		/// RemoveAt leaves the lower indices pointing at the right entries.
		/// </summary>
		public virtual void Update (float deltaTime ){
		List<int> RemoveList = new List<int>();
		for(int i = 0; i < mLifeTimeEffectList.Count; i++)
		{
			Effect e = mLifeTimeEffectList[i];
			if(e != null)
			{
				
				// Example: with lifeTime 1.0 and deltaTime 0.4, an effect starting at 0 is ticked
				// three times (reaching 0.4, 0.8 and 1.2) and deleted on the fourth call, since
				// 1.2 >= 1.0.
				if(e.mCurrentLifeTime >= e.mLifeTime)
					RemoveList.Add(i);
				else
				{
					e.mCurrentLifeTime += deltaTime;
					
					e.Update(deltaTime);
				}
				
			}
		}
		
		// RemoveAt has already taken the entry out, so the Remove inside DeleteEffect finds
		// nothing. DeleteEffect still terminates the effect and destroys its object.
		for(int i = RemoveList.Count-1; i >= 0; i--)
		{
			Effect e = mLifeTimeEffectList[ RemoveList[i] ];
			mLifeTimeEffectList.RemoveAt( RemoveList[i] );
			DeleteEffect(e);
		}
		
			UpdateCoEffects(deltaTime);
	}
	
	
	public virtual int GenerateObjectId (){
			mEffectIdSuite++;
			return mEffectIdSuite;
		}
	
	
	//协同特效接口定义
		public	virtual Int32 CreateCoEffect(CoEffectDesc desc)
		{
			// Both constructor arguments get the same new id, because the pre-increment happens
			// before the second read. If Initialize fails, the CoEffect is terminated and 0 is
			// returned, and the id stays consumed.
			CoEffect ce = new CoEffect(++mCEIDGenerator,mCEIDGenerator);
			if(!ce.Initialize(desc))
			{
				ce.Terminate();
				ce = null;
				return 0;
			}
			
			// Goes into the cache, not mCoEffects, so it is first ticked on the next
			// UpdateCoEffects.
			mCoEffectsCache.Add(mCEIDGenerator,ce);
			
			return mCEIDGenerator;
		}
	
	
	/// <summary>
	/// Builds a description with one executor and one target, with playerId as the target id, and
	/// creates it through CreateCoEffect.
	/// </summary>
	public virtual Int32  CreateSceneObjectEffect(Int32 effectTplId ,Int32 playerId )
		{
			CoEffectDesc newDesc = new CoEffectDesc();	
			newDesc.mTemplateID = effectTplId;
			
			newDesc.mRTParamInt.Add("RTTI_EAExecutorType0", 2);
			newDesc.mRTParamInt.Add("RTTI_EAExecutorID0",0);
			
			newDesc.mRTParamInt.Add("RTTI_EATargetType0", 1);
			newDesc.mRTParamInt.Add("RTTI_EATargetID0",playerId );
				
			return CreateCoEffect(newDesc); 
		}
	
	
	/// <summary>
	/// Checks both dictionaries, so a CoEffect can be destroyed before its first tick.
	/// </summary>
	public virtual void DestroyCoEffect(Int32 id) {
			
			if(this.mCoEffects.ContainsKey(id))
			{
				this.mCoEffects[id].Terminate();
				this.mCoEffects.Remove(id);
			}
			
			if(this.mCoEffectsCache.ContainsKey(id))
			{
				this.mCoEffectsCache[id].Terminate();
				this.mCoEffectsCache.Remove(id);
			}
			
		}
	
	
	public virtual CoEffect  GetCoEffect(Int32 id)
		{
			if(mCoEffects.ContainsKey(id)) return mCoEffects[id];
			if(mCoEffectsCache.ContainsKey(id)) return mCoEffectsCache[id];
			
			return null;
		}
	
	
	/// <summary>
	/// Terminates every CoEffect in both dictionaries, then empties them.
	/// </summary>
	protected virtual void PurgeCoEffects()
		{
			Dictionary<int, CoEffect>.Enumerator emu = mCoEffects.GetEnumerator();
			while(emu.MoveNext()) emu.Current.Value.Terminate();
			mCoEffects.Clear();
			
			Dictionary<int, CoEffect>.Enumerator emu2 = mCoEffectsCache.GetEnumerator();
			while(emu2.MoveNext()) emu2.Current.Value.Terminate();
			mCoEffectsCache.Clear();
		}
	
	
	/// <summary>
	/// Runs in three passes. It moves cached CoEffects into mCoEffects, then ticks each unfinished
	/// one while collecting the ids of finished ones, then terminates and removes those. Removal is
	/// deferred because a Dictionary cannot be changed while it is enumerated. A finished CoEffect
	/// gets no final Tick, and one created during Tick lands in the cache for the next call.
	/// </summary>
	protected virtual void UpdateCoEffects(float deltaTime)
		{
		// From Cache into Running queue
		Dictionary<int, CoEffect>.Enumerator emu = mCoEffectsCache.GetEnumerator();
		while(emu.MoveNext())
			mCoEffects.Add(emu.Current.Key, emu.Current.Value);
		mCoEffectsCache.Clear();
		
		// Ticking CoEffect
		List<Int32> effectIDForDestroy = new List<Int32>();
		Dictionary<int, CoEffect>.Enumerator emu2 = mCoEffects.GetEnumerator();
		CoEffect ce;
		while(emu2.MoveNext())
		{
			ce = emu2.Current.Value;
			if(ce.IsFinished()) effectIDForDestroy.Add(emu2.Current.Key);
			else ce.Tick(deltaTime);
		}
		
		// Destroy Finished CoEffect
		for(int i=effectIDForDestroy.Count-1; i>=0; i--)
		{
			mCoEffects[effectIDForDestroy[i]].Terminate();
			mCoEffects.Remove(effectIDForDestroy[i]);
		}
		}
	
	
	/// <summary>
	/// True if any pending or running CoEffect matches through IsEqualTo; the cache is searched
	/// first.
	/// </summary>
	public virtual bool  IsCoEffectKindExist(Int32 tplId , UInt32 targetId ) {

			Dictionary<int, CoEffect>.Enumerator emu = mCoEffectsCache.GetEnumerator();
			while(emu.MoveNext())
				if(emu.Current.Value.IsEqualTo(tplId,targetId))
				return true;
		
			Dictionary<int, CoEffect>.Enumerator emu2 = mCoEffects.GetEnumerator();
			while(emu2.MoveNext())
				if(emu2.Current.Value.IsEqualTo(tplId,targetId))
				return true; 
		
			return false;
		}

}
