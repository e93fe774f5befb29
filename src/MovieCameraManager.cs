/*
 * Owns running McDirector sequences under integer ids. CreateMcDirector parks a new director in a
 * cache. The next Update moves cached directors into the live map, ticks each unfinished one, and
 * terminates and removes those already finished. OnDestroyScene terminates and drops all of them.
 */
using System.Collections.Generic;

[System.Serializable]
public class MovieCameraManager : Singleton<MovieCameraManager>
{
	private int mIdGenerator;
	
	private Dictionary<int, McDirector> mMcDirectorList;
	
	private Dictionary<int, McDirector> mMcDirectorCacheList;
	
	public MovieCameraManager()
	{
		mMcDirectorList = new Dictionary<int, McDirector>();
		mMcDirectorCacheList = new Dictionary<int, McDirector>();
	}
	
	public virtual int  CreateMcDirector(McCfg cfg)
	{
		McDirector md = new McDirector();
		if(!md.Initialize(cfg))
		{
			md.Terminate();
			md = null;
			return 	0;
		}
		
		// Ids start at 1 and only grow, even across scenes. This lets 0 mark failure and means
		// Dictionary.Add never meets a duplicate key.
		mIdGenerator++;
		mMcDirectorCacheList.Add(mIdGenerator, md);
		
		return mIdGenerator;
	}
	
	public virtual void OnDestroyScene()
	{
		Dictionary<int, McDirector>.Enumerator it = mMcDirectorList.GetEnumerator();
		while(it.MoveNext())
		{
			McDirector md = it.Current.Value;
			md.Terminate();
		}
		
		mMcDirectorList.Clear();
		
		Dictionary<int, McDirector>.Enumerator it1 = mMcDirectorCacheList.GetEnumerator();
		while(it1.MoveNext())
		{
			McDirector md = it1.Current.Value;
			md.Terminate();
		}
		
		mMcDirectorCacheList.Clear();	
	}
	
	public virtual void Update(float deltaTime)
	{
		//先加入缓存中的
		Dictionary<int, McDirector>.Enumerator itC = mMcDirectorCacheList.GetEnumerator();
		while(itC.MoveNext())
		{
			mMcDirectorList.Add(itC.Current.Key, itC.Current.Value);
		}
		mMcDirectorCacheList.Clear();
		//Tick现有的
		List<int> deleteList = new List<int>();
		Dictionary<int, McDirector>.Enumerator it = mMcDirectorList.GetEnumerator();
		while(it.MoveNext())
		{
			McDirector md = it.Current.Value;
			// A director that finishes during its Tick is removed on the following Update, not
			// this one.
			if(md.IsFinished())
				deleteList.Add(it.Current.Key);
			else
				md.Tick(deltaTime);
		}
		
		// Removal waits until enumeration is over, because a Dictionary cannot be changed while it
		// is being enumerated.
		for(int i = deleteList.Count - 1; i >= 0 ; --i)
		{
			mMcDirectorList[deleteList[i]].Terminate();
			mMcDirectorList.Remove(deleteList[i]);
		}		
	}
	
	public virtual bool IsFinished()
	{
		return (mMcDirectorList.Count <= 0 && mMcDirectorCacheList.Count <= 0);
	}
}
