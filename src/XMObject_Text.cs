/*
 * Draws one line of text through a font texture. SetText and SetDrawTextStyle store their value
 * and push the current state into the texture. Init creates the texture, sized to the object. Draw
 * regenerates it only when it is dirty and the object is visible. OnBeforeDestroy releases it.
 * Setters called before Init only store values, because UpdateTexture does nothing while the
 * texture is null and CreateTexture later copies whatever is stored.
 */
using UnityEngine;
using System;

[System.Serializable]
public class XMObject_Text : XMObject
{
	//Data
	private string mText;//message
	private UIDrawTexFontStyle mDrawTextStyle;//draw method

	//Resource
	private UnityFontTexture mTexture;

	//Method
	public XMObject_Text()
	{
		this.SetObjType( XMObject.EType.Text );

		this.mText = string.Empty;
		this.mDrawTextStyle = null;
		this.mTexture = null;
	}


	public virtual void SetText(string text) 
	{
		this.mText = text;
		this.UpdateTexture();
	}

	public virtual void SetDrawTextStyle(UIDrawTexFontStyle textStyle) 
	{
		this.mDrawTextStyle = textStyle;
		this.UpdateTexture();
	}


	//font texture
	private string GetFontName()
	{ 
		// With no style set, the font name is empty, the size is 0 and the style is Normal, so the
		// texture gets these defaults.
		return ( this.mDrawTextStyle==null ? string.Empty : this.mDrawTextStyle.GetFontName() );
	}

	private int GetFontSize()
	{ 
		return ( this.mDrawTextStyle==null ? 0 : this.mDrawTextStyle.GetFontSize() );
	}

	private FontStyle GetFontStyle()
	{ 
		return ( this.mDrawTextStyle==null ? FontStyle.Normal : this.mDrawTextStyle.GetFontStyle() );
	}

	private bool IsBold()
	{
		// BoldAndItalic counts for both checks, so it makes IsBold and IsItalic true together.
		return ( this.GetFontStyle()==FontStyle.Bold || this.GetFontStyle()==FontStyle.BoldAndItalic );
	}

	private bool IsItalic()
	{
		return ( this.GetFontStyle()==FontStyle.Italic || this.GetFontStyle()==FontStyle.BoldAndItalic );
	}

	private void DeleteTexutre()
	{
		// The field is nulled even when it was already null, so Draw and UpdateTexture skip the
		// texture afterwards.
		if( this.mTexture != null )
			this.mTexture.Destroy();
		this.mTexture = null;
	}

	private void CreateTexture()
	{
		if( this.mTexture == null )
		{
			this.mTexture = new UnityFontTexture();

			this.mTexture.Text = this.mText;
			this.mTexture.FontName = this.GetFontName();
			this.mTexture.FontSize = this.GetFontSize();
			this.mTexture.IsBold = this.IsBold();
			this.mTexture.IsItalic = this.IsItalic();
			
			// The object's size is truncated to whole pixels for the texture limits; for example,
			// a width of 120.7 becomes 120. OnSizeChanged keeps these limits in step after
			// creation.
			this.mTexture.MaxWidthPixels = (int)this.GetWidth();
			this.mTexture.MaxHeightPixels = (int)this.GetHeight();
			this.mTexture.IsSingleline = true;
		}
	}

	private void UpdateTexture()
	{
		// Unlike CreateTexture, this leaves the pixel limits untouched; only OnSizeChanged changes
		// them.
		if( this.mTexture != null )
		{
			this.mTexture.Text = this.mText;
			this.mTexture.FontName = this.GetFontName();
			this.mTexture.FontSize = this.GetFontSize();
			this.mTexture.IsBold = this.IsBold();
			this.mTexture.IsItalic = this.IsItalic();
			this.mTexture.IsSingleline = true;
		}
	}

	private void TickTexture()
	{
		if( string.IsNullOrEmpty(this.mText) )
			return ;

		if( this.mTexture != null )
		if( this.mTexture.IsDirty )
		{
			// A dirty texture stays dirty while the object is not really visible, so its
			// regeneration runs on the first draw where it is.
			if( !this.IsRealVisible() )
				return ;//lazy loading
			
			if( !this.mTexture.Update() )
				DebugLog.Error( GetType(), "can not update texture!" );
		}
	}


	//interface
	public override void Init()
	{
		base.Init();

		this.CreateTexture();
	}

	protected override void Draw(UiRenderState renderState)
	{
		EventType theEvent = renderState.GetCurEvent();
		// Drawing happens only on the Repaint event. Empty text, a missing style, or no texture
		// (before Init or after destroy) skip it.
		if( theEvent != EventType.Repaint )
			return ;

		if( string.IsNullOrEmpty(this.mText) )
			return ;
		
		if( this.mDrawTextStyle == null )
			return ;
		
		if( this.mTexture==null )
			return ;

		//tick
		this.TickTexture();

		//Draw
		UIDraw.DrawTexFont( this.GetRect(), this.mTexture, this.mDrawTextStyle );
	}

	public override void OnBeforeDestroy()
	{
		base.OnBeforeDestroy();

		this.DeleteTexutre();
	}
	
	public override void OnProcessResume()
	{
		
	}

	protected override void OnSizeChanged()
	{
		// Only the limits are updated here. The texture itself decides whether this makes it
		// dirty.
		if( this.mTexture != null )
		{
			this.mTexture.MaxWidthPixels = (int)this.GetWidth();
			this.mTexture.MaxHeightPixels = (int)this.GetHeight();
		}
	}


}
