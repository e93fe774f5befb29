/*
 * Broadcasts prop activation to registered listeners. Because RegisterListener rejects duplicates,
 * each listener is called once per NotifyPropActive, in registration order.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PropActiveManager : Singleton<PropActiveManager>
{	
	private List<INotifyPropActive> mPropActiveListener;
	
	public PropActiveManager() {
		mPropActiveListener = new List<INotifyPropActive>();
	}
	
	public virtual bool RegisterListener(INotifyPropActive listener)
	{
		// Returns false when the listener is already registered, leaving the list unchanged.
		if (mPropActiveListener.Contains(listener))
			return false;
	
		mPropActiveListener.Add(listener);		
		
		return true;
	}
	
	public virtual void UnregisterListener(INotifyPropActive listener)
	{
		mPropActiveListener.Remove(listener);
	}
	
	public virtual void NotifyPropActive(Player player, float propTemplateID)
	{
		for (int i = 0; i < mPropActiveListener.Count; i++)
			mPropActiveListener[i].OnPropActive(player, propTemplateID);
	}
}
