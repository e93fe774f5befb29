/*
 * A lazily created singleton that holds a platform value, plus static checks that read
 * Application.platform directly and need no instance.
 */
using UnityEngine;

public class PlatformManager
{
    public PlatformManager()
    {
        // This runs after the field initializer, so every instance holds Android, not Win.
        mPlatform = EPlatform.Android;
    }

    static private PlatformManager mInstance_ = null;
	
    private EPlatform mPlatform = EPlatform.Win;
    private bool mIsEditor = false;

    public static PlatformManager Instance()
    {
        if (mInstance_ == null)
            mInstance_ = new PlatformManager();

        return mInstance_;
    }

    public static void DeleteInstance()
    {
        if (mInstance_ != null)
        {
            // After this, the next Instance() call builds a new object, and IsLoadInstance returns
            // false until then.
            mInstance_ = null;
        }
    }

    public static bool IsLoadInstance()
    {
        return mInstance_ != null;
    }

    public static bool IsPlatform_Dashboard()
    {
        return Application.platform == RuntimePlatform.OSXDashboardPlayer;
    }
	
	public static bool IsBrowser()
    { 
        return Application.platform == RuntimePlatform.WindowsWebPlayer || 
                Application.platform == RuntimePlatform.OSXWebPlayer;
    }
}
