/*
 * Runs the pet hub page and defines the button-like tile it uses. When the page shows, two
 * decorative boxes start swinging forever and the two pet tiles slide in from far off-screen with
 * an elastic ease. A timer on the background then starts alternating jump loops on the tiles' pet
 * images. Type-0 clicks on a tile open the pet shop or the award page, and the guide button opens
 * the guide as a modal. Each tile draws its six child parts, in order, inside its own rect.
 */
using UnityEngine;

[System.Serializable]
public class UipPetMain : UiPageValteLin
{
	public UiBox mBg;
	public UiBox mDecorate1;
	public UiBox mDecorate2;
	public float mDecorateRotate = -35f;
	public float mDecRotateTime = 3f;
	public float mDecorateRotate2 = -15f;
	public float mDecRotateTime2 = 3f;

	public float mElemMoveTi = 1.2f;
	public float mElemMoveDistance = 1000;

	public UiButton mPetGuideBtn;
	public UiPetMainElem mOwnPetElem;
	public UiPetMainElem mGetPetElem;

	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mDecorate1);
		AddControl(mDecorate2);

		AddControl(mPetGuideBtn);

		AddControl(mOwnPetElem);
		AddControl(mGetPetElem);
	}

	protected override void Init()
	{
	}

	protected override void OnShow()
	{
		// Swings between -mDecorateRotate and +mDecorateRotate: with the defaults, a bounce-eased
		// 3 s turn to -35 and then a 3 s turn back to +35, so one cycle takes 6 s.
		UiIntervalAction dA1 = UiSequence.Create(new UiIntervalAction[] { UiEaseBounceIn.Create(UiRotateTo.Create(mDecRotateTime, mDecorateRotate)),
				UiRotateTo.Create(mDecRotateTime, -mDecorateRotate)});
		mDecorate1.RunUiAction(UiRepeatForever.Create(dA1));

		UiIntervalAction dA2 = UiSequence.Create(new UiIntervalAction[] { UiEaseBounceIn.Create(UiRotateTo.Create(mDecRotateTime2, mDecorateRotate2)),
				UiRotateTo.Create(mDecRotateTime2, -mDecorateRotate2)});
		mDecorate2.RunUiAction(UiRepeatForever.Create(dA2));

		// Bound to this page but run on mBg, which serves only as a timer host.
		UiCallFunc callFunc = UiCallFunc.Create(this);
		callFunc.mCallFunc = OnCallBackJumpAction;

		// Puts the tile at its own x and at y = -mElemMoveDistance (-1000 by default), then moves
		// it back over mElemMoveTi. GetPos is read at show time, so the tile's layout position
		// when the page shows is where it comes to rest.
		UiSequence seqence1 = UiSequence.Create(new UiFiniteTimeAction[]{ UiPlace.Create(new Vector2(mOwnPetElem.GetX(), 0 - mElemMoveDistance)),
																		UiMoveTo.Create(mElemMoveTi, mOwnPetElem.GetPos())});

		// The second tile starts at y = 720 + 1000 = 1720 by default and slides in from the other
		// side.
		float x = 720;
		UiSequence seqence2 = UiSequence.Create(new UiFiniteTimeAction[] { UiPlace.Create(new Vector2(mGetPetElem.GetX(), x + mElemMoveDistance)),
																		UiMoveTo.Create(mElemMoveTi, mGetPetElem.GetPos())});

		mOwnPetElem.RunUiAction(UiEaseElasticOut.Create(seqence1));
		mGetPetElem.RunUiAction(UiEaseElasticOut.Create(seqence2));

		// Fires OnCallBackJumpAction at mElemMoveTi + 0.5 = 1.7 s, after the slide-in has had time
		// to settle.
		mBg.RunUiAction(UiSequence.Create(new UiFiniteTimeAction[]{UiDelayTime.Create(mElemMoveTi+0.5f), callFunc}));

	}

	/// <summary>
	/// Both loops last 1.4 s (a 0.6 s double hop of height -20 that returns to its start, plus a
	/// 0.8 s wait), but in opposite order, so the two pets take turns hopping.
	/// </summary>
	public virtual void OnCallBackJumpAction()
	{
		UiSequence ownPetJumpAction = UiSequence.Create(new UiIntervalAction[]{UiJumpBy.Create(0.6f, new Vector2(0, 0), -20f, 2),
								UiDelayTime.Create(0.8f)});

		mOwnPetElem.mShowImage.RunUiAction(UiRepeatForever.Create(UiEaseSineIn.Create(ownPetJumpAction)));

		UiSequence getPetJumpAction = UiSequence.Create(new UiIntervalAction[]{UiDelayTime.Create(0.8f)
								, UiJumpBy.Create(0.6f, new Vector2(0, 0), -20f, 2)});
		mGetPetElem.mShowImage.RunUiAction(UiRepeatForever.Create(UiEaseSineIn.Create(getPetJumpAction)));
	}

	protected override void OnHide()
	{
	}

	/// <summary>
	/// Returns false on every path.
	/// </summary>
	private bool DoButtonAction(UiControl button)
	{
		if ( button == mOwnPetElem )
		{
			// With no pets, shows a toast and stays on this page instead of opening the shop.
			if (PetManager.Instance().GetPetCount() == 0)
			{
				SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(11018));
				return false;
			}
			
			Hide();
			Singleton<UiManager>.Instance().ShowNextPage(GetType(), "UipPetShop");
		}

		if ( button == mGetPetElem )
		{
			Hide();
			Singleton<UiManager>.Instance().ShowNextPage(GetType(), "UipPetAward");
		}

		if ( button == mPetGuideBtn )
		{
			// Only opens the guide when the page exists and is hidden, so repeated clicks don't
			// show it twice.
			UipPetGuide inst = Singleton<UiManager>.Instance().GetUiPage(typeof(UipPetGuide)) as UipPetGuide;
			if(inst != null && !inst.IsVisible())
				inst.ShowModal();
		}
		return false;
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		// Only click type 0 is acted on.
		if (type == 0)
			DoButtonAction(button);
	}

}

[System.Serializable]
public class UiPetMainElem : UiButton
{
	public UiBox mHoldImg;
	public UiLabel mHoldFont;
	public UiBox mShowImage;
	public UiBox mShowImageDi;
	public UiBox mBottomBanner;
	public UiLabel mBannerFont;

	public UiPetMainElem()
	{
		mHoldImg	= new UiBox();
		mHoldFont	= new UiLabel();
		mShowImage	= new UiBox();
		mShowImageDi= new UiBox();
		mBottomBanner = new UiBox();
		mBannerFont = new UiLabel();
	}

	public UiPetMainElem(UiPetMainElem other)
	: base(other)
	{
		mHoldImg = other.mHoldImg;
		mHoldFont = other.mHoldFont;
		mShowImage = other.mShowImage;
		mShowImageDi = other.mShowImageDi;
		mBottomBanner = other.mBottomBanner;
		mBannerFont = other.mBannerFont;
	}

	/// <summary>
	/// mShowImageDi is added before mShowImage, so the base image sits under the pet image; Draw
	/// keeps the same order.
	/// </summary>
	public override void CreateChild()
	{
		AddChild(mHoldImg);
		AddChild(mHoldFont);
		AddChild(mShowImageDi);
		AddChild(mShowImage);
		AddChild(mBottomBanner);
		AddChild(mBannerFont);
	}

	protected override void Draw(UiRenderState renderState)
	{
		base.Draw(renderState);
		
		// Skips child rendering for every event except repaint, mouse down, mouse up, mouse drag
		// and context menu.
		if (Event.current.type != EventType.Repaint &&
			Event.current.type != EventType.MouseDown &&
			Event.current.type != EventType.MouseUp &&
			Event.current.type != EventType.MouseDrag &&
			Event.current.type != EventType.ContextMenu)
			return;
		
		// The group makes the children's rects relative to this tile's rect.
		GUI.BeginGroup(GetRect());

		{
			mHoldImg.Render(renderState);
			mHoldFont.Render(renderState);
			mShowImageDi.Render(renderState);
			mShowImage.Render(renderState);
			mBottomBanner.Render(renderState);
			mBannerFont.Render(renderState);
		}
		
		GUI.EndGroup();
	}

	/// <summary>
	/// Only the two labels are passed the resume notice.
	/// </summary>
	public override void OnProcessResume()
	{
		mHoldFont.OnProcessResume();
		mBannerFont.OnProcessResume();
	}
}
