/*
 * A lazily created singleton that holds whether the on-screen control page should show. Setting
 * the flag pushes visibility to that page when it exists, and hiding also resets touch input
 * state. After DeleteInstance, the next Instance call creates a new, hidden manager.
 */
using UnityEngine;

[System.Serializable]
public class ScreenControlManager {

	[System.NonSerialized]
	private static ScreenControlManager mInstance_;

	private bool mActivity;
	
	public ScreenControlManager()
	{
		mActivity = false;
		
	}
	public static ScreenControlManager Instance()
	{
		if(null == mInstance_)
		{
			mInstance_ = new ScreenControlManager();	
		}
		return mInstance_;
	}
		
	public static void DeleteInstance()
	{
		if(null != mInstance_)
		{
			mInstance_ = null;	
		}	
	}
	
	public static bool IsLoadInstance()
	{
		return (null != mInstance_);	
	}
	public virtual void SetActivity(bool active)
	{
		mActivity = active;
		UpdateUI();
		//如果隐藏了一定要reset InputManager触屏
        if(!active)
        {
            InputManager.Instance().ResetScreenInputState();
        }
	}
 	public virtual bool IsActivity()
	{
		return mActivity;	
	}
 	/// <summary>
 	/// Does nothing if the page is not loaded; visibility is pushed again on the next SetActivity.
 	/// </summary>
 	public virtual void UpdateUI()
	{
        UipScreenControl screenControlUI = Singleton<UiManager>.Instance().GetUiPage(typeof(UipScreenControl)) as UipScreenControl;
        if (screenControlUI != null)
            screenControlUI.SetVisible(mActivity);
	}
}
