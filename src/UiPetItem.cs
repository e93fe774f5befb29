/*
 * Acts as one clickable tile in the pet list, with a picture, rarity badge, name, short text and a
 * grey mask over unowned pets. Tiles are made by copying a template through the copy constructor.
 * SetUPWithPetInfo then fills each tile and records the pet so click handlers can fetch it with
 * GetPetInfo. The grey state set by SetGrey decides both the mask and which of the two badge
 * arrays SetUPRarity reads. Draw renders the children itself inside a GUI group.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UiPetItem : UiButton
{
	public UiBox mLevelImg;
	public UiBox mShowImage;
	public UiLabel mPetNameFont;
	public UiLabel mIntroduceFont;
	// One badge a rarity, S to C, as the page's prefab holds them.
	public Texture2D[] mRarityIcon = new Texture2D[4];
	/// <summary>
	/// Uses the same index order as mRarityIcon and is read while the tile is grey.
	/// </summary>
	public Texture2D[] mRarityGreyIcon = new Texture2D[4];

	private PetInfo mPetInfo;
	public UiBox mMask;
	/// <summary>
	/// Starts true, so a tile reads as unowned until SetGrey says otherwise.
	/// </summary>
	protected bool mIsGrey = true;

	public UiPetItem()
	{
		mIsGrey = true;
		
		mLevelImg = new UiBox();
		mShowImage = new UiBox();
		mPetNameFont = new UiLabel();
		mIntroduceFont = new UiLabel();
		mMask = new UiBox();
	}

	
	public UiPetItem (UiPetItem other) : base(other)
	{
		mIsGrey = true;
		
		mLevelImg = new UiBox(other.mLevelImg);
		mShowImage = new UiBox(other.mShowImage);
		mPetNameFont = new UiLabel(other.mPetNameFont);
		mIntroduceFont = new UiLabel(other.mIntroduceFont);
		// The badge arrays are assigned by reference, so all copies of one template share them,
		// while the child controls are copied.
		mRarityIcon = other.mRarityIcon;
		mRarityGreyIcon= other.mRarityGreyIcon;
		mMask = new UiBox(other.mMask);
	}
	
	
	/// <summary>
	/// The add order is the draw order: the picture sits under the badge and labels, and the mask
	/// is added last so it covers them all.
	/// </summary>
	public override void CreateChild()
	{
		this.AddChild(mShowImage);
		this.AddChild(mLevelImg);
		this.AddChild(mPetNameFont);
		this.AddChild(mIntroduceFont);
		this.AddChild(mMask);
	}

	public virtual void SetUPWithPetInfo(PetInfo petInfo)
	{
		if (petInfo == null)
		{
			return;
		}
		mShowImage.SetTexture(ObjectLoader.LoadTexture2D(petInfo.GetTexturePath()));
		mPetNameFont.SetText(petInfo.GetPetName());
		mIntroduceFont.SetText(petInfo.GetPetDescribe());
		// SetGrey comes first, so the rarity texture is picked from this pet's ownership.
		SetGrey(!PetManager.Instance().IsOwnedPet(petInfo));
		
		SetUPRarity(petInfo.GetRarity());

		// Stored only after the null check, so GetPetInfo returns null for a tile that was never
		// filled.
		mPetInfo = petInfo;
	}

	public virtual PetInfo GetPetInfo()
	{
		return mPetInfo;
	}
	
	private void SetUPRarity(EPetRarity rarity)
	{
		switch(rarity)
		{
		case EPetRarity.PR_S:
			if( GetIsGrey() )
				mLevelImg.SetTexture(mRarityGreyIcon[0]);
			else
				mLevelImg.SetTexture(mRarityIcon[0]);
			break;
		case EPetRarity.PR_A:
			if( GetIsGrey() )
				mLevelImg.SetTexture(mRarityGreyIcon[1]);
			else
				mLevelImg.SetTexture(mRarityIcon[1]);
			break;
		case EPetRarity.PR_B:
			if( GetIsGrey() )
				mLevelImg.SetTexture(mRarityGreyIcon[2]);
			else
				mLevelImg.SetTexture(mRarityIcon[2]);
			break;
		case EPetRarity.PR_C:
			if( GetIsGrey() )
				mLevelImg.SetTexture(mRarityGreyIcon[3]);
			else
				mLevelImg.SetTexture(mRarityIcon[3]);
			break;
		}
	}
	
	public virtual void SetGrey(bool res)
	{
		if (!res)
		{
			mIsGrey = false;
            mMask.SetVisible(false);
		}
		else
		{
			mIsGrey = true;			
			mMask.SetVisible(true);
		}
	}
	
	public virtual bool GetIsGrey()
	{
		return mIsGrey;
	}
	
	protected override void Draw(UiRenderState renderState)
	{
		base.Draw(renderState);
		
		// Children are drawn only for repaint, mouse down, drag, up and ignore events; any other
		// event type returns after the base draw.
		if (UnityEngine.Event.current.type != EventType.Repaint
			&& UnityEngine.Event.current.type != EventType.MouseDown 
			&& UnityEngine.Event.current.type != EventType.MouseDrag  
			&& UnityEngine.Event.current.type != EventType.MouseUp 
			&& UnityEngine.Event.current.type != EventType.Ignore)
		{
			return;
		}
		
		// The group makes each child's rect relative to this tile's rect, so the children keep
		// their layout wherever the tile is placed.
		GUI.BeginGroup(GetRect());
		
		for (int i = 0; i < _ChildList.Count; ++i)
		{
			_ChildList[i].Render(renderState);
		}
		
		GUI.EndGroup();
	}
	
	public override void OnProcessResume()
	{
		mIntroduceFont.OnProcessResume();
	}
}
