/*
 * Keeps preloaded frame-texture lists keyed by name, shared through a singleton created on first
 * use. Initialize reads an XML config of FRAMES/ELEM entries and loads each entry's numbered
 * textures into a FramesData. UiFrameAnim.CreateFromCache later copies a list out by key.
 * FramesData wraps its texture list and gives out copies rather than the list itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FramesData{
	private List<Texture2D> mFramesList;
	
	public FramesData(){
		mFramesList = new List<Texture2D>();
	}

	//获取当前帧数
	public virtual uint GetFramesCount() {
		return (uint)mFramesList.Count;
	}
	//添加
	public virtual void AddToList(Texture2D tex) {
		mFramesList.Add(tex);
	}
	//删除
	public virtual void RemoveFromList(Texture2D tex) {
		mFramesList.Remove(tex);
	}
	//复制
	public virtual void CopyToList(List<Texture2D> targetList) {
		// A null target is ignored; otherwise the target is emptied and refilled in cache order.
		if(targetList == null)
			return;
		
			
		targetList.Clear();
		foreach(Texture2D tex in mFramesList)
			targetList.Add(tex);
	}
}


[Serializable]
public class UiFramesCache{
	//Instance
	[NonSerialized]
	private static UiFramesCache mInstance = null;
	private readonly string FRAMES_CFG_PATH = "config/Frames/PreloadFrames";
	//FramesCache
	protected Dictionary<string, FramesData> mFramesCache = null;
	public UiFramesCache(){
		mFramesCache = new Dictionary<string, FramesData>();
	}

	/// <summary>
	/// Created on the first call; every later call returns the same object, so Initialize and
	/// PurgeFramesCache affect every user.
	/// </summary>
	public static UiFramesCache Instance() {
		if(mInstance == null)
			mInstance = new UiFramesCache();
		return mInstance;
	}
	
	public virtual void Initialize() {
		PreloadFramesTexture(FRAMES_CFG_PATH);
	}

	public virtual FramesData GetFramesData(string frameKey) {
		// An unknown key yields null rather than throwing.
		return mFramesCache.ContainsKey(frameKey) ? mFramesCache[frameKey] : null;
	}

	public virtual void PurgeFramesCache() {
		mFramesCache.Clear();	
	}

	private void PreloadFramesTexture(string cfgPath) {
		ConfigXml xmlCfg = new ConfigXml(cfgPath);
		
		if(!xmlCfg.IsValid())
			return;
		
		// Any failure to open the config or find FRAMES returns with nothing loaded.
		if(!xmlCfg.FindNode("FRAMES"))
			return;
		
		if(!xmlCfg.IntoNode())
			return;
			
		while(xmlCfg.FindNode("ELEM")){
			string key = xmlCfg.GetAttrib("key");
			uint count = xmlCfg.GetAttrib_UInt("totalFrames", 0);
			
			// If the ELEM cannot be entered, the loop moves to the next ELEM without calling
			// OutNode.
			if(!xmlCfg.IntoNode())
				continue;
			// Entries with zero frames, an empty key or an already-cached key are skipped, so the
			// first entry for a key wins. OutNode returns the cursor to the ELEM level before the
			// next search.
			if(count == 0 || key == String.Empty || mFramesCache.ContainsKey(key)){
				xmlCfg.OutNode();
				continue;
			}
				
			FramesData fd = new FramesData();
			if(xmlCfg.FindNode("Path"))
				PreloadTextures(xmlCfg.GetData(), (int)count, fd);
			// Only non-empty lists are cached, so a lookup never returns an empty set built from
			// config.
			if(fd.GetFramesCount() > 0)
				mFramesCache.Add(key, fd);
			xmlCfg.OutNode();
		}
	}

	private void PreloadTextures(string frameName, int totalFrame, FramesData fd) {
		int i = 0;
   		int sIndex = 1;
		
		string sPath = frameName + sIndex;
		Texture2D tex = ObjectLoader.LoadTexture2D(sPath);


    	// Stops at the first missing texture or after totalFrame loads; the names are numbered
    	// from 1.
    	for (; tex != null && i < totalFrame; ++i, ++sIndex, sPath = frameName + sIndex, tex = ObjectLoader.LoadTexture2D(sPath))
    	{
      		fd.AddToList(tex);
    	}
	} 
}
