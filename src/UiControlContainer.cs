/*
 * These classes group home-screen widgets, and each CreateChild registers its serialized members
 * with the UiControl base through AddChild. ExtentDownContainer and ExtentRightContainer also
 * record each child's position right after registering it. Their ShowAnimation and HideAnimation
 * then move children between those saved positions and the container's collapsed edge, while
 * resizing and fading the container over the same duration. CreateChild must run before
 * ShowAnimation, because the saved positions exist only after it.
 */
using System;
using UnityEngine;


[System.Serializable]
public class HomeLeftPad : UiControl
{
	public UiBox mAchievementCountBg;
	public UiBox mMissionCountBg;
	public UiBox mChestBg;
	public UiBox mActivityBg;
	
	public UiButton mAchievementBtn;
	public UiLabel mAchievementCount;
	public UiButton mMissionBtn;
	public UiLabel mMissionCount;
	public UiButton mChest;
	public UiLabel mChestCount;
	public UiButton mActivityBtn;
	public UiLabel mActivityCnt;

	/// <summary>
	/// Buttons are added first, then their count backgrounds, then the count labels.
	/// </summary>
	public override void CreateChild ()
	{
		AddChild (mChest);
		AddChild (mMissionBtn);
		AddChild (mAchievementBtn);
		AddChild (mActivityBtn);

		AddChild (mChestBg);
		AddChild (mMissionCountBg);
		AddChild (mAchievementCountBg);
		AddChild (mActivityBg);

		AddChild (mChestCount);
		AddChild (mMissionCount);
		AddChild (mAchievementCount);
		AddChild (mActivityCnt);
	}
}
//底部展开固定按钮栏
[System.Serializable]
public class ExtentDownContainer : UiControl
{
	/// <summary>
	/// Shared by every child move and by the container's resize and fade, so they all run over the
	/// same span.
	/// </summary>
	const float ChildActionDuration = 0.2f;
	public UiButton mAchievementBtn;
	public UiBox mAchievementCountBg;
	public UiLabel mAchievementCount;
	public UiButton mMissionBtn;
	public UiBox mMissionCountBg;
	public UiLabel mMissionCount;
	public UiButton mActivityBtn;
	public UiBox mActivityBg;
	public UiLabel mActivityCnt;

	/// <summary>
	/// Filled in CreateChild, where entry k is the position of _ChildList[k] at that moment;
	/// ShowAnimation relies on this index match, so the child list must not change between
	/// CreateChild and the animations.
	/// </summary>
	private Vector2[] mChildPositon;
	/// <summary>
	/// The height the container grows to when shown; the width stays as it is.
	/// </summary>
	public float ExtentHeight;

	public ExtentDownContainer ()
	{
		ExtentHeight = 398;
	}

	public override void CreateChild ()
	{
		AddChild (mMissionBtn);
		AddChild (mAchievementBtn);
		AddChild (mActivityBtn);

		AddChild (mMissionCountBg);
		AddChild (mAchievementCountBg);
		AddChild (mActivityBg);

		AddChild (mMissionCount);
		AddChild (mAchievementCount);
		AddChild (mActivityCnt);
		// With no children the array stays null, which ShowAnimation tolerates because its loop
		// then does not run.
		if (_ChildList.Count > 0) {
			mChildPositon = new Vector2[_ChildList.Count];
			for (int i = 0; i < _ChildList.Count; i++) {
				mChildPositon [i] = _ChildList [i].GetPos ();
			}
		}
	}

	/// <summary>
	/// Each child moves back to its recorded position, while the container sizes to (current width,
	/// ExtentHeight) and fades in. For example, it goes from height 0 to 398.
	/// </summary>
	public virtual void ShowAnimation ()
	{
		for (int k = 0; k < _ChildList.Count; k++) {
			_ChildList [k].RunUiAction (UiMoveTo.Create (ChildActionDuration, new Vector2 (mChildPositon [k].x, mChildPositon [k].y)));
		}
		RunUiAction (UiSpawn.CreateWithTwoActions (UiSizeTo.Create (ChildActionDuration, GetWidth (), ExtentHeight), UiFadeIn.Create (ChildActionDuration)));
	}

	/// <summary>
	/// Children slide to y 0 and keep their x, while the container collapses to height 0 and fades
	/// out, which folds the bar toward its top edge.
	/// </summary>
	public virtual void HideAnimation ()
	{
		for (int k = 0; k < _ChildList.Count; k++) {
			_ChildList [k].RunUiAction (UiMoveTo.Create (ChildActionDuration, new Vector2 (_ChildList [k].GetX (), 0)));
		}
		RunUiAction (UiSpawn.CreateWithTwoActions (UiSizeTo.Create (ChildActionDuration, GetWidth (), 0), UiFadeOut.Create (ChildActionDuration)));
	}
}
//右侧展开固定按钮栏
[System.Serializable]
public class ExtentRightContainer : UiControl
{
	const float ChildActionDuration = 0.2f;
	public UiButton mChest;
	public UiBox mChestBg;
	public UiLabel mChestCount;
	public UiButton mFreeModeBtn;
	public UiButton mSignIn;
	public UiButton mActiveExchangeBtn;

	private Vector2[] mChildPositon;
	/// <summary>
	/// Mirror of ExtentHeight in the other container: only the width expands, to 625 by default,
	/// and the height is kept.
	/// </summary>
	public float ExtentWidth;

	public ExtentRightContainer ()
	{
		ExtentWidth = 625;
	}

	public override void CreateChild ()
	{
		AddChild (mChest);
		AddChild (mChestBg);
		AddChild (mChestCount);
		AddChild (mFreeModeBtn);
		AddChild (mSignIn);
		AddChild (mActiveExchangeBtn);
		if (_ChildList.Count > 0) {
			mChildPositon = new Vector2[_ChildList.Count];
			for (int i = 0; i < _ChildList.Count; i++) {
				mChildPositon [i] = _ChildList [i].GetPos ();
			}
		}
	}

	public virtual void ShowAnimation ()
	{
		for (int k = 0; k < _ChildList.Count; k++) {
			_ChildList [k].RunUiAction (UiMoveTo.Create (ChildActionDuration, new Vector2 (mChildPositon [k].x, mChildPositon [k].y)));
		}
		RunUiAction (UiSpawn.CreateWithTwoActions (UiSizeTo.Create (ChildActionDuration, ExtentWidth, GetHeight ()), UiFadeIn.Create (ChildActionDuration)));
	}

	/// <summary>
	/// Children slide to x 0 and keep their y, and the container's width shrinks to 0 as it fades
	/// out.
	/// </summary>
	public virtual void HideAnimation ()
	{
		for (int k = 0; k < _ChildList.Count; k++) {
			_ChildList [k].RunUiAction (UiMoveTo.Create (ChildActionDuration, new Vector2 (0, _ChildList [k].GetY ())));
		}
		RunUiAction (UiSpawn.CreateWithTwoActions (UiSizeTo.Create (ChildActionDuration, 0, GetHeight ()), UiFadeOut.Create (ChildActionDuration)));
	}
}

//右侧
[System.Serializable]
public class HomeRightPad : UiControl
{
	public float mBotBgMaxHeight;
	//底板下移最大偏移距离
	public float mBotBgOffset;
	//人工客服的容器
	public ActionParent mCustomService;
	//底板2
	public UiBox mBotBg2;
	//礼包列表
	public UiScrollList mGiftList;

	/// <summary>
	/// The customer-service container is itself a UiControl with its own child, the button
	/// registered in ActionParent.CreateChild.
	/// </summary>
	public override void CreateChild ()
	{
		AddChild (mCustomService);
		AddChild (mBotBg2);
		AddChild (mGiftList);
	}
}

//联系人工
[System.Serializable]
public class ActionParent : UiControl
{
	//客服按钮
	public UiButton mSendCustomServiceBtn;

	public override void CreateChild ()
	{
		AddChild (mSendCustomServiceBtn);
	}
}

//底部
[System.Serializable]
public class HomeBottomPad : UiControl
{
	//底板
	public UiBox mBotBg1;
	//进入车库
	public UiButton mGarageBtn;
	//进入车手
	public UiButton mDriverBtn;
	//进入改装
	public UiButton mRaidBtn;
	//进入基地系统
	public UiButton mStationsBtn;
	public UiBox mStationsLock;
	//进入生涯
	public UiButton mCareerBtn;
	//进入宠物界面
	public UiButton mPetBtn;
	public UiBox mPetLock;

	/// <summary>
	/// The background is registered first, and each lock box directly after the button it belongs
	/// to.
	/// </summary>
	public override void CreateChild ()
	{
		AddChild (mBotBg1);
		AddChild (mGarageBtn);
		AddChild (mDriverBtn);
		AddChild (mRaidBtn);
		AddChild (mStationsBtn);
		AddChild (mStationsLock);
		AddChild (mCareerBtn);
		AddChild (mPetBtn);
		AddChild (mPetLock);
	}
}
