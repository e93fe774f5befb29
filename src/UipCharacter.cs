using System;

/// <summary>
/// Driver page: browse the characters, see the selected one in the viewport with its name, level,
/// description and skills, buy a locked one or upgrade an owned one with gold, and pick it for racing.
/// </summary>
[Serializable]
public class UipCharacter : UiPageValteLin
{
	/// <summary>
	/// One-shot request: OnShow browses to this character if it is non-zero, then clears it.
	/// </summary>
	[NonSerialized]
	public static int mRecommendCharacterId = 0;

	public UiBox mBg;
	public UiBox mPageTitle;
	public UiViewportBox mCharView;
	public UiButton mPrevBtn;
	public UiButton mNextBtn;
	public CharacterRightPad mRightPad;
	public CharacterBottomPad mBottomPad;
	public UiBox mCurFlag;
	public UiBox mLockFlag;
	public UiButton mBackBtn;

	private int mCurIndex;

	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mPageTitle);
		AddControl(mCharView);
		AddControl(mPrevBtn);
		AddControl(mNextBtn);
		AddControl(mRightPad);
		AddControl(mBottomPad);
		AddControl(mCurFlag);
		AddControl(mLockFlag);
		AddControl(mBackBtn);
	}

	protected override void OnShow()
	{
		CharacterManager cm = CharacterManager.Instance();
		Character character = mRecommendCharacterId != 0 ? cm.GetCharacter(mRecommendCharacterId) : cm.GetCurCharacter();
		mRecommendCharacterId = 0;
		mCurIndex = character != null ? cm.GetCharacterIndex(character) : 0;
		if (mCurIndex < 0)
			mCurIndex = 0;
		Refresh();
	}

	protected override void OnHide()
	{
		mCharView.Release();
	}

	protected override void OnPageDestroy()
	{
		mCharView.Destroy();
	}

	private Character GetCurCharacter()
	{
		return CharacterManager.Instance().GetCharacterByIndex(mCurIndex);
	}

	private void Refresh()
	{
		CharacterManager cm = CharacterManager.Instance();
		Character character = GetCurCharacter();
		mPrevBtn.SetVisible(mCurIndex > 0);
		mNextBtn.SetVisible(mCurIndex < cm.GetCharacterCount() - 1);
		if (character == null)
			return;
		bool owned = cm.IsOwnedCharacter(character);
		bool isCur = cm.GetCurCharacter() == character;
		mCharView.ShowCharacter((int)character.GetCharacterID());
		mBottomPad.mCharaName.SetText(character.GetCharacterName());
		mRightPad.mNPCLevel.SetText(character.GetCurLevel() + "/" + character.GetMaxLevel());
		mBottomPad.mCharaDesc.SetText(character.GetCharacterDescribe());
		// One label a skill, its description filled with the ratio of the character's level.
		for (int i = 0; i < mRightPad.mCurData.Length; i++)
			mRightPad.mCurData[i].SetText(i < character.GetSkillCount() ? StringEx.ComposeString(character.GetSkillByIndex(i).GetSkillDesc(), character.GetSkillByIndex(i).GetCurRatio()) : string.Empty);
		// A locked character shows its price, an owned one the price of its next level.
		if (!owned)
			mRightPad.mPaymentDesc.SetText(character.GetGoldPrice().ToString());
		else
			mRightPad.mPaymentDesc.SetText(character.ReachMaxLevel() ? string.Empty : character.GetNextLevelGoldPrice().ToString());
		mRightPad.mBuyCharacterBtn.SetVisible(!owned);
		mRightPad.mBuyCharacterBtn.Enable(character.CanPurchase());
		mRightPad.mUpgradeBtn.SetVisible(owned);
		mRightPad.mUpgradeBtn.Enable(!character.ReachMaxLevel());
		mRightPad.mSelectBtn.SetVisible(owned);
		mRightPad.mSelectBtn.Enable(!isCur);
		mCurFlag.SetVisible(isCur);
		mLockFlag.SetVisible(!owned);
	}

	/// <summary>
	/// Pays gold; with too little gold the wallet is asked for the exchange instead and nothing is
	/// paid.
	/// </summary>
	private bool PayGold(int price)
	{
		if (price > WalletManager.Instance().GetCurrMoney())
		{
			WalletManager.Instance().TryExchangeGold(price);
			return false;
		}
		WalletManager.Instance().MoneyAddition(-price);
		return true;
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;
		CharacterManager cm = CharacterManager.Instance();
		Character character = GetCurCharacter();
		if (button == mPrevBtn && mCurIndex > 0)
			mCurIndex--;
		else if (button == mNextBtn && mCurIndex < cm.GetCharacterCount() - 1)
			mCurIndex++;
		else if (button == mBackBtn)
		{
			Hide();
			Singleton<UiManager>.Instance().PopPrePage();
			return;
		}
		else if (character == null)
			return;
		else if (button == mRightPad.mBuyCharacterBtn && !cm.IsOwnedCharacter(character) && character.CanPurchase())
		{
			if (PayGold(character.GetGoldPrice()))
				cm.UnlockCharacter(character);
		}
		else if (button == mRightPad.mUpgradeBtn && cm.IsOwnedCharacter(character) && !character.ReachMaxLevel())
		{
			if (PayGold(character.GetNextLevelGoldPrice()))
			{
				character.SetCurLevel(character.GetCurLevel() + 1);
				cm.SaveCharacterData();
			}
		}
		else if (button == mRightPad.mSelectBtn && cm.IsOwnedCharacter(character))
			cm.SetCurCharacter(character);
		Refresh();
	}
}
