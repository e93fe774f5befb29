using System;

/// <summary>
/// On-screen steering pad: holding Left, Right or Accelerate presses that screen key in the input
/// manager until released. ScreenControlManager shows or hides it.
/// </summary>
[Serializable]
public class UipScreenControl : UiPage
{
	public UiButton mLeftBtn;
	public UiButton mRightBtn;
	public UiButton mAccBtn;

	protected override void CreateChild()
	{
		AddControl(mLeftBtn);
		AddControl(mRightBtn);
		AddControl(mAccBtn);
	}

	private EScreenKey GetKey(UiButton button)
	{
		if (button == mLeftBtn)
			return EScreenKey.Left;
		if (button == mRightBtn)
			return EScreenKey.Right;
		if (button == mAccBtn)
			return EScreenKey.Accelerate;
		return EScreenKey.None;
	}

	public override void OnButtonDown(UiButton button, int type)
	{
		InputManager.Instance().SetScreenInput(GetKey(button), true);
	}

	public override void OnButtonUp(UiButton button, int type)
	{
		InputManager.Instance().SetScreenInput(GetKey(button), false);
	}

	protected override void OnHide()
	{
		InputManager.Instance().ResetScreenInputState();
	}
}
