/*
 * Modal task list dialog. OnShow builds one row per listed task from a template row, plays the
 * fade and scale pop-in and registers with TaskManager. Tick updates the countdown from
 * TaskManager about once a second. The close button plays the "Hide" animations, and AnimCallBack
 * then closes the modal, resets the task pop-up state and asks a standalone game controller to
 * check for UI it should show. Other buttons go to the UiTask row that owns them, and an overdue
 * notice rebuilds the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class UipTask : UiDialog , ITask
{
	public UiBox mBG;
	public UiBox mTitleLeft;
	public UiTimeCount mTime;
	
	public UiScrollList mTaskList;
	public UiButton mCloseBtn;
	public UiTask mTaskElem;
	public UiBox mCountDownFont;
	
	/// <summary>
	/// Starts at 1 so that the first Tick sets the time at once.
	/// </summary>
	private float mTimeInterval = 1.0f;
	
	protected override void Init()
	{
	}
	
	protected override void CreateChild()
	{
		AddControl( mBG );
		AddControl( mTitleLeft );
		AddControl( mTime );
		AddControl( mTaskList );
		AddControl( mCloseBtn );
		AddControl( mCountDownFont );
	}
	
	protected override void OnShow()
	{
		CreateTaskUI();
		
		UiPageAnimationManager.AnimInfo animInfo = null;
        animInfo = UiPageAnimationManager.Instance().AnimPageFadeIn( this , "Show" , UiPageAnimationManager.EaseType.linear );
        animInfo.mDependsTime = false;
        animInfo = UiPageAnimationManager.Instance().AnimScalePopup( this, "Show", 
            UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 
            80, 60, 30, 30, 0.2f, 0.2f );
        animInfo.mDependsTime = false;
		
		TaskManager.Instance().RegisterNotify( this );
	
	}
	
	protected override void Tick(float deltaTime)
	{
		base.Tick (deltaTime);
		// Throttles the countdown: with 0.25-second frames the time is set on the first tick and
		// then again after the interval has grown back to 1, about once a second.
		if (mTimeInterval >= 1.0f){
			mTime.SetTime( TaskManager.Instance().GetTaskTimeLeft() );
			mTimeInterval = 0;
		}
		mTimeInterval += deltaTime;
	}
	
	protected override void OnHide()
	{
		// The rows are removed on hide and created again by the next OnShow.
		mTaskList.DelAllControl();
		TaskManager.Instance().UnRegisterNotify( this );
	}

	public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		// Both animations started by BeginHide are named "Hide", and only that name is handled;
		// the "Show" animations end with no action.
		if (animInfo.mAnimName == "Hide"){
			CloseModal();	// hide modal when finished hide animation of current page
			SetAlpha(1.0f);
			TaskManager.Instance ().ResetPopTaskUI ();
			GCStandaloneMain gcStandAlone = Singleton<GameCtrlManager>.Instance().GetCurGameCtrl() as GCStandaloneMain;
            if ( gcStandAlone != null ){
                gcStandAlone.CheckAutoShowUI();
            }
		}
	}

	private void BeginHide()
	{
		UiPageAnimationManager.AnimInfo animInfo = null; 
 		animInfo = UiPageAnimationManager.Instance().AnimPageFadeOut( this , "Hide" , UiPageAnimationManager.EaseType.linear );
        animInfo.mDependsTime = false;
 		animInfo = UiPageAnimationManager.Instance().AnimScalePopup( this, "Hide", 
	    	UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 
	    	30, 30, 80, 60, 0.2f, 0.2f  );
        animInfo.mDependsTime = false;
	}

	private bool DoButtonAction( UiControl button )
	{
		if (button == mCloseBtn)
		{
			BeginHide();
		} 
		else
		{
			// Any other button is taken to belong to a task row, and that row handles it.
			UiTask task = button.GetParentCtrl() as UiTask;
			if (task != null) {
				task.DoButtonAction (button);
			}
		}
		
		return false;
	}
	
	private void CreateTaskUI()
	{
		float totalWidth = 0;
		TaskManager tm = TaskManager.Instance();
		Dictionary<uint, Task> taskDic = tm.GetTaskDic();
		mTaskList.DelAllControl();
		foreach (Task task in taskDic.Values)
		{
			TaskCfg cfg = tm.GetTaskCfg(task.mID);

			if (task == null || cfg == null)
			{
			} 
			else
			{
				// Unlocked and finished tasks are listed. An accepted task is listed only when its
				// mNextTaskID is 0; for example, an accepted task with mNextTaskID 5 is skipped.
				if (task.mState != ETaskState.State_Unlock && task.mState != ETaskState.State_Finish && (cfg.mNextTaskID != 0 || task.mState != ETaskState.State_Accepted))
				{
					continue;
				}
				
				// Each row is built from the mTaskElem template. Its x position grows by one width
				// before placement, so with a width of 200 the rows sit at 200, 400, 600.
				UiTask uiTask = new UiTask(mTaskElem);
				totalWidth += mTaskElem.GetWidth();
				uiTask.SetPos( totalWidth , 0 );
				uiTask.SetContent( cfg.mContent );	
				uiTask.SetStar( cfg.mStarCnt );
				uiTask.SetTotal( task.mTotalCnt );
				// The shown progress is capped at the total: 7 finished out of 5 shows 5.
				if (task.mFinishCnt > task.mTotalCnt)
				{
					uiTask.SetFinished( task.mTotalCnt );
				} else {
					uiTask.SetFinished( task.mFinishCnt );
				}
				
                // The reward is doubled while CanFristPurchase is false, so a gold reward of 50
                // shows 100. A diamond reward above 0 replaces the gold reward.
                float bonus = WalletManager.Instance().CanFristPurchase() ? 1.0f : 2.0f;
				if (cfg.mDiamondReward > 0)
				{
					uiTask.SetReward(ECurrencyType.CT_Diamond, (uint)(cfg.mDiamondReward * bonus));
				}
				else
				{
					uiTask.SetReward(ECurrencyType.CT_GoldCoin, (uint)(cfg.mGoldReward * bonus));
				}

				uiTask.SetUserData( (int)task.mID );
				
				// Only a finished task can be accepted.
				uiTask.SetCanAccept( task.mState == ETaskState.State_Finish );
                
                uiTask.SetAcceptedFlag(task.mState == ETaskState.State_Accepted);
                uiTask.SetSpecialTaskFlag(task.mType == ETaskDataType.DT_Special_FTT);
				
 				mTaskList.AddControl( uiTask );
			}
		}
		// The scroll area is recomputed after the rows have been added.
		mTaskList.AutoCaclContainRect();
	}

	public override void OnButtonClick( UiButton button , int type )
	{
		if (type == 0){
			DoButtonAction( button );
		}
	}

	public virtual void OnTaskFinished(uint id)
	{
	}

	public virtual void OnTaskAccepted(uint id)
	{
	}

	/// <summary>
	/// An overdue task rebuilds the whole list.
	/// </summary>
	public virtual void OnTaskOverDue()
	{
		CreateTaskUI();
	}
	
}
