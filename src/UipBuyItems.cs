using System;
using UnityEngine;

/// <summary>
/// Purchase prompt: shows a CallSysDialog (title, text, price line, button texts) and passes OK or
/// Cancel to its callbacks. The interact type picks the icon of what is being bought.
/// </summary>
[Serializable]
public class UipBuyItems : UiDialogValteLin
{
	public enum InteractType
	{
		BuyPropInGame = 0,
		CoinNotEnough = 1,
		UnlockAllMap = 2,
		ExChangeCoinNotEnough = 3,
		GemNotEnough = 7,
	}

	public UiBox mBg;
	public UiLabel mTitle;
	public UiLabel mText;
	public UiLabel mExText;
	public UiBox mTypeIcon;
	public UiLabelButton mOKButton;
	public UiLabelButton mCancelButton;
	/// <summary>Icons indexed by InteractType value.</summary>
	public Texture2D[] mTypeTex;
	public Texture2D mOKTexture;
	public Texture2D mPurchaseTexture;

	private CallSysDialog mCall;

	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mTypeIcon);
		AddControl(mTitle);
		AddControl(mText);
		AddControl(mExText);
		AddControl(mOKButton);
		AddControl(mCancelButton);
	}

	public virtual void CreateWindow(CallSysDialog call, bool twiceConfirm, int type)
	{
		CreateWindow(call, twiceConfirm, (InteractType)type);
	}

	/// <summary>
	/// A second confirmation (twiceConfirm) is the step that starts a paid order, so its OK button
	/// wears the purchase texture.
	/// </summary>
	public virtual void CreateWindow(CallSysDialog call, bool twiceConfirm, InteractType type)
	{
		if (call == null)
			return;
		mCall = call;
		mTitle.SetText(call.mTitle);
		mText.SetText(call.mText);
		mExText.SetText(call.mExText);
		mExText.SetVisible(!string.IsNullOrEmpty(call.mExText));
		mOKButton.SetText(call.mOKText);
		mCancelButton.SetText(call.mCancelText);
		mOKButton.SetTextureNormal(twiceConfirm ? mPurchaseTexture : mOKTexture);
		int index = (int)type;
		mTypeIcon.SetTexture(mTypeTex != null && index < mTypeTex.Length ? mTypeTex[index] : null);
		ShowModal();
	}

	protected override void OnHide()
	{
		mCall = null;
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;
		CallSysDialog call = mCall;
		if (button == mOKButton)
		{
			Hide();
			if (call != null && call.mOKCallBack != null)
				call.mOKCallBack(call.mObject);
		}
		else if (button == mCancelButton)
		{
			Hide();
			if (call != null && call.mCancelCallBack != null)
				call.mCancelCallBack(call.mObject);
		}
	}
}
