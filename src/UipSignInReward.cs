using System;

/// <summary>
/// Monthly sign-in reward notice: the item actually given (its icon) and the configured count shown
/// (doubled for paying players); OK closes it and ends the sign-in.
/// </summary>
[Serializable]
public class UipSignInReward : UiDialogValteLin
{
	public UiBox mBg;
	public UiBox mTitle;
	public UiLabel mCountLbl;
	public UiBox mItemIcon;
	public UiButton mOKBtn;

	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mTitle);
		AddControl(mCountLbl);
		AddControl(mItemIcon);
		AddControl(mOKBtn);
	}

	public virtual void ShowGetReward(int itemId, int showCount)
	{
		mCountLbl.SetText(showCount.ToString());
		ItemInfo info = ItemManger.Instance().GetItemInfoByID(itemId);
		if (info != null)
			mItemIcon.SetTexture((UnityEngine.Texture2D)UnityEngine.Resources.Load(info.mIconTex, typeof(UnityEngine.Texture2D)));
		ShowModal();
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type == 0 && button == mOKBtn)
		{
			Hide();
			MouthSignInManager.Instance().OnSignInFinished();
		}
	}
}
