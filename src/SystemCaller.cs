/*
 * Bridges game code and the Android host activity. The constructor binds the Unity player class,
 * its current activity and two static Java helper classes, and most methods forward a call to one
 * of them only when that binding exists. It also holds one pending CallSysDialog whose delegates
 * run when the host reports a button, choice or edit result, dropping it when a delegate returns
 * true. The loading blocker, system dialogs and toasts are shown through Unity UI pages, and
 * Update times out the loading blocker.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SystemCaller
{
[NonSerialized]
public const float MAX_LOADING_WAIT = 35.0f;

/// <summary>
/// Created lazily on the first Instance call.
/// </summary>
[NonSerialized]
static SystemCaller mInstance = null;

private AndroidJavaClass mJavaClass = null;
private AndroidJavaObject mJavaObject = null;
private AndroidJavaClass mOrderListClass = null;
private AndroidJavaClass mSignature = null;

private bool mShowLoading = false;
private float mLoadingTimePass = 0.0f;

/// <summary>
/// The one dialog that native results are routed to; a new edit or choice dialog replaces it.
/// </summary>
private CallSysDialog mCallSysDialog = null;
public @SystemCaller()
{	

	mJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

	// Each activity call depends on this object, and methods skip their call when it is null.
	mJavaObject = mJavaClass.GetStatic<AndroidJavaObject>("currentActivity");

	mOrderListClass = new AndroidJavaClass("com.FendaVex.Purchase.OrderItemMap");

	mSignature = new AndroidJavaClass("com.FendaVex.Tools.GetSignatureTool");
}

public static new SystemCaller Instance()
{

	if(mInstance == null)
	{

		mInstance = new SystemCaller();

	}
	return mInstance;
}

public virtual  void  SetAppInfo ( int  id  ){
}

public virtual  void  GetSignature ( string  str  ){
	if(mSignature != null)
	{
		// Passes str to the Java getSign method and hands the returned string to PurchaseManager.
		PurchaseManager.Instance().SetSignature(mSignature.CallStatic<string>("getSign", str));
		
	}
}

public virtual  void  GetPackageName (){
	
	if(mJavaObject != null)
	{
		mJavaObject.Call("GetAppPackageName");	
	}
}

public virtual  void  InitSDK (){
	if(mJavaObject != null)
	{
		mJavaObject.Call("InitSDK");	
	}
}


public virtual  void  SetupOrderList ( int  orderType , string  orderName , string  desc , string  orderNum , long  prices  ){
	if(mOrderListClass != null)
	{
		mOrderListClass.CallStatic("SetOrderUnit" , orderType , orderName , desc , orderNum , prices);	
	}
}

public virtual  void  SetupCallbackInfo (){
	if(mJavaObject != null)
	{
		mJavaObject.Call("SetCallbackInfo" , SysInfo.GetDeviceId(), VersionManager.Instance().GetPlatformId().ToString(), StringEx.GetByteArrayValueString(VersionManager.Instance().GetVersion()));
	}
}

public virtual  void  Update ( float  deltaTime  ){
	// The deltaTime argument is not used; the timer grows by Time.fixedDeltaTime per call, so with
	// 0.02 the limit of 35 is reached after 1750 calls, and then the blocker is cancelled.
	if(mShowLoading)
	{
		mLoadingTimePass += Time.fixedDeltaTime;
		if(mLoadingTimePass >= MAX_LOADING_WAIT)
		{
			CancelLoadingDialog();
			mLoadingTimePass = 0;
			mShowLoading = false;
		}
	}
}

public virtual  void  NoSIM (){
	
	if(mJavaObject != null)
	{
		mJavaObject.Call("WarningInitException");	
	}
	
}

public virtual  void  OpenWebSite ( string  url  ){
	if(mJavaObject != null)
	{
		mJavaObject.Call("OpenWebSite", url);	
	}
}

public virtual  void  RemindSMS ( bool  remind  ){
	if(mJavaObject != null)
	{
		mJavaObject.Call("RemindSMS", remind );	
	}
}

public virtual  void  CreateLoadingDialog (){
		 
	// Shows the blocking page only if it is hidden, but starts the timeout either way; the timer
	// is not reset here, so a second call while loading keeps the elapsed time.
	UipSystemBlock uipSystemBlock =  Singleton<UiManager>.Instance().GetUiPage(typeof(UipSystemBlock)) as UipSystemBlock;

	if(uipSystemBlock && !uipSystemBlock.IsVisible())
	{
		uipSystemBlock.ShowModal();
	}
	
	mShowLoading = true;

}

public virtual  void  CancelLoadingDialog ()
{
	UipSystemBlock uipSystemBlock =  Singleton<UiManager>.Instance().GetUiPage(typeof(UipSystemBlock)) as UipSystemBlock;
	if(uipSystemBlock && uipSystemBlock.IsVisible())
	{
		uipSystemBlock.BeginHide();
	}
	
	// Resets the timer and stops the timeout.
	mLoadingTimePass = 0;
	mShowLoading = false;
}

public virtual  void  CreateNumEditDialog ( CallSysDialog  callSD  , int  textLength  ){
	
	// Nothing happens without the activity object or with a null callSD. Otherwise any held dialog
	// is replaced, a null title or text becomes an empty string before the Java call, and callSD
	// is kept so edit results reach its delegates.
	if(mJavaObject != null &&  callSD != null)
	{		
		if(mCallSysDialog != null)
		{
			ClearDialog();
		}
		
		if(String.IsNullOrEmpty(callSD.mTitle))
		{
			callSD.mTitle = string.Empty;
		}
		if(String.IsNullOrEmpty(callSD.mText))
		{
			callSD.mText = string.Empty;
		}				
		
		mCallSysDialog = callSD;
		mJavaObject.Call("ShowNumEditDialog" , mCallSysDialog.mTitle,mCallSysDialog.mText,textLength);
	}		
}

public virtual  void  CreateEditDialog ( CallSysDialog  callSD  ){
	// The default maximum text length is 5.
	CreateEditDialog(callSD, 5);
}

public virtual  void  CreateEditDialog ( CallSysDialog  callSD  , int  textLength  ){
	
	if(mJavaObject != null &&  callSD != null)
	{		
		if(mCallSysDialog != null)
		{
			ClearDialog();
		}
		
		if(String.IsNullOrEmpty(callSD.mTitle))
		{
			callSD.mTitle = string.Empty;
		}
		if(String.IsNullOrEmpty(callSD.mText))
		{
			callSD.mText = string.Empty;
		}				
		
		mCallSysDialog = callSD;
		mJavaObject.Call("ShowEditDialog" , mCallSysDialog.mTitle,mCallSysDialog.mText, textLength);
	}		
}

///
///日志信息
///
public virtual  void  Log ( string  logText  ){
	
	Debug.Log ("tag:BearRacing" +  logText);
}

///
///创建系统弹出框
///
/// 
public virtual  void  CreateSysDialog ( CallSysDialog  callSD  ){
	// The page is set up only when it is not already visible, so a request made while a dialog
	// shows is dropped. This variant looks the page up with mode 0; the alert and warning variants
	// create it and pass 1.
	UipSystemDialog uipSystemWindow =   Singleton<UiManager>.Instance().GetUiPage(typeof(UipSystemDialog)) as UipSystemDialog;

	if(uipSystemWindow && !uipSystemWindow.IsVisible())
	{
		uipSystemWindow.SetupDialog(callSD, 0);
	}
}

public virtual  void  CreateAlertDialog ( CallSysDialog  callSD  ){
	UipSystemDialog uipSystemWindow =   Singleton<UiManager>.Instance().CreateUiPage(typeof(UipSystemDialog)) as UipSystemDialog;

	if(uipSystemWindow && !uipSystemWindow.IsVisible())
	{
		uipSystemWindow.SetupDialog(callSD, 1);
	}
}

public virtual  void  CreateWarningDialog ( CallSysDialog  callSD  ){

	UipSystemDialog uipSystemWindow =   Singleton<UiManager>.Instance().CreateUiPage(typeof(UipSystemDialog)) as UipSystemDialog;

	if(uipSystemWindow && !uipSystemWindow.IsVisible())
	{
		uipSystemWindow.SetupDialog(callSD, 1);
	}
}

public virtual  void  GetSimCardSubscriberId (){
	
	if(mJavaObject != null)
	{
		mJavaObject.Call("GetSimCardSubscriberId");	
	}
	
}

public virtual  void  GetDeviceId (){	
	if(mJavaObject != null)
	{
		mJavaObject.Call("GetDeviceId");	
	}	
}

public virtual  void  EnableKeyPad (){
    if(mJavaObject != null)
    {
        mJavaObject.Call("EnableKeyPad");
    }
}

public virtual  void  CreateSingleChoiceDialog ( CallSysDialog  callSD  ){
	// Works like the edit dialogs but sends title and items as given, without replacing null
	// values.
	if(mJavaObject != null &&  callSD != null)
	{		
		if(mCallSysDialog != null)
		{
			ClearDialog();
		}
		
		mCallSysDialog = callSD;		
		mJavaObject.Call("ShowSingleChoiceDialog" , mCallSysDialog.mTitle,mCallSysDialog.mItemList);
	}	
}

public virtual  void  GetShowMMLogo (){
	if(mJavaObject != null)
	{		
		// Only an exact empty result turns the setting off; any other result, null included, turns
		// it on.
		string result = mJavaObject.Call<string>("GetShowMMLogo");
		if(result == string.Empty){			
			PlayerSetting.SetShowMMLogo(false);
		}else{
			PlayerSetting.SetShowMMLogo(true);
		}		
	}	
}

public virtual  void  ShareWXForWebSite ( string  url  , string  title  , string  content  , string  picPath  ){
	if(mJavaObject != null)
	{
		mJavaObject.Call("ShareWXForWebSite", url, title, content, picPath);	
	}
}



public virtual  void  CreateToast ( string  str  ){
    // Defaults are position 2, then 3000 ms in the next overload.
    CreateToast(str, 2);
}


public virtual  void  CreateToast ( string  str  , int  type  ){
    CreateToast(str, type, 3000);
}


public virtual  void  CreateToast ( string  str  , int  type  , int  time  ){
	
	// Null or empty text shows nothing.
	if(string.IsNullOrEmpty(str))
	{
		return;
	}
	
	CallSysToast toast = new CallSysToast();
	
	toast.mText = str;
	toast.mTimes = time;
	toast.mShowPos = type;
	
	CreateToast(toast);
}

public virtual  void  CreateToast ( CallSysToast  toast  ){

	Debug.Log(toast.mText);

	UitSysTips uitSysTips = Singleton<UiManager>.Instance().GetUiPage(typeof(UitSysTips)) as UitSysTips;
	if(uitSysTips)
	{
		// mTimes/1000 is integer division done before the float cast, so 2500 ms gives 2 seconds.
		uitSysTips.SetupTips(toast.mText, (EToastType)toast.mShowPos, (float)(toast.mTimes/1000));
	}
}

public virtual  void  OrderItem ( int  action  ){
	if(mJavaObject != null)
	{
		mJavaObject.Call("Order", action );	
	}
	
}

public virtual  void  OrderItem ( string  code  , string  platformStr  ){	
	if(mJavaObject != null)
	{
		mJavaObject.Call("Order", code, platformStr);
	}
}


public virtual  void  ClearDialog (){
	mCallSysDialog = null;    
}

public virtual  void  OnEditChangeCallBack ( string  str  ){
	// The dialog is dropped only when its delegate returns true; a false result keeps it for later
	// results. The three handlers below follow the same rule.
	if(mCallSysDialog != null && mCallSysDialog.mEditChangeCallBack != null && mCallSysDialog.mEditChangeCallBack(str)){
		ClearDialog();
	}
}

public virtual  void  OnOKButtonCallBack (){
	if(mCallSysDialog != null && mCallSysDialog.mOKCallBack != null && mCallSysDialog.mOKCallBack(mCallSysDialog.mObject)){
		ClearDialog();
	}
}

public virtual  void  OnCancelButtonCallBack (){
	if(mCallSysDialog != null && mCallSysDialog.mCancelCallBack != null && mCallSysDialog.mCancelCallBack(mCallSysDialog.mObject)){
		ClearDialog();
	}
}

public virtual  void  OnSingleChoiceCallBack ( string  choice  ){
	if(mCallSysDialog != null && mCallSysDialog.mSingleChoiceCallBack != null && mCallSysDialog.mSingleChoiceCallBack(choice , mCallSysDialog.mObject)){
		ClearDialog();
	}
}

public virtual  void  onResume (){
}

public virtual  void  quitGame (){
	
	if(mJavaObject != null)
	{
		mJavaObject.Call("quitGame");	
	}
	
}

public virtual void CallExitApplication ()
{	
	if(mJavaObject != null)
	{
		mJavaObject.Call("CallExitApplication");	
	}
	
}
}
