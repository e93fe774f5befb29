using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A text rendered into a texture for a font name, size and style (white glyphs, tinted by the
/// material that draws it). Changing any setting marks it dirty; Update lays the text out again
/// (wrapped at MaxWidthPixels unless single-line, cut at MaxHeightPixels) and remakes the texture,
/// whose size is the next power of two above the text's size.
/// </summary>
[Serializable]
public class UnityFontTexture
{
	protected string mText = string.Empty;
	protected string mFontName = string.Empty;
	protected int mFontSize = UiDefine.FONE_SIZE;
	protected bool mIsBold;
	protected bool mIsItalic;
	protected bool mIsSingleline;
	protected int mMaxWidthPixels;
	protected int mMaxHeightPixels;
	protected int mEdge;
	protected bool mIsDirty = true;

	protected Texture2D mTexture;
	protected int mWidthPixels;
	protected int mHeightPixels;
	protected int mTextWidthPixels;
	protected int mTextHeightPixels;

	public virtual string Text { get { return mText; } set { SetDirty(mText != value); mText = value ?? string.Empty; } }
	public virtual string FontName { get { return mFontName; } set { SetDirty(mFontName != value); mFontName = value; } }
	public virtual int FontSize { get { return mFontSize; } set { SetDirty(mFontSize != value); mFontSize = value; } }
	public virtual bool IsBold { get { return mIsBold; } set { SetDirty(mIsBold != value); mIsBold = value; } }
	public virtual bool IsItalic { get { return mIsItalic; } set { SetDirty(mIsItalic != value); mIsItalic = value; } }
	public virtual bool IsSingleline { get { return mIsSingleline; } set { SetDirty(mIsSingleline != value); mIsSingleline = value; } }
	public virtual int MaxWidthPixels { get { return mMaxWidthPixels; } set { SetDirty(mMaxWidthPixels != value); mMaxWidthPixels = value; } }
	public virtual int MaxHeightPixels { get { return mMaxHeightPixels; } set { SetDirty(mMaxHeightPixels != value); mMaxHeightPixels = value; } }
	public virtual bool IsDirty { get { return mIsDirty; } }
	public virtual Texture2D Texture { get { return mTexture; } }
	public virtual int WidthPixels { get { return mWidthPixels; } }
	public virtual int HeightPixels { get { return mHeightPixels; } }
	public virtual int TextWidthPixels { get { if (mIsDirty) Layout(); return mTextWidthPixels; } }
	public virtual int TextHeightPixels { get { if (mIsDirty) Layout(); return mTextHeightPixels; } }

	protected virtual void SetDirty(bool changed)
	{
		if (changed)
		{
			mIsDirty = true;
		}
	}

	/// <summary>
	/// An outline widens each glyph by the edge on every side.
	/// </summary>
	public virtual void SetEdge(int edge)
	{
		SetDirty(mEdge != edge);
		mEdge = edge;
	}

	public virtual bool Update()
	{
		Layout();
		int width = NextPowerOfTwo(mTextWidthPixels);
		int height = NextPowerOfTwo(mTextHeightPixels);
		if (mTexture == null || width != mWidthPixels || height != mHeightPixels)
		{
			Destroy();
			mTexture = new Texture2D(width, height, TextureFormat.ARGB32, false);
			mTexture.name = "FontTexture";
		}
		mWidthPixels = width;
		mHeightPixels = height;
		mIsDirty = false;
		return true;
	}

	public virtual void Destroy()
	{
		if (mTexture != null)
		{
			UnityEngine.Object.Destroy(mTexture);
			mTexture = null;
		}
		mIsDirty = true;
	}

	/// <summary>
	/// Measures the text: a wide (CJK) character takes the font size, any other half of it, bold a
	/// tenth more; a line is the font size plus a quarter high.
	/// </summary>
	protected virtual void Layout()
	{
		int lineHeight = Mathf.Max(1, mFontSize + mFontSize / 4) + mEdge * 2;
		int maxWidth = (!mIsSingleline && mMaxWidthPixels > 0) ? mMaxWidthPixels : int.MaxValue;
		int lines = 1;
		int lineWidth = 0;
		int widest = 0;
		for (int i = 0; i < mText.Length; i++)
		{
			char c = mText[i];
			if (c == '\n')
			{
				if (!mIsSingleline)
				{
					lines++;
					lineWidth = 0;
				}
				continue;
			}
			int w = CharWidth(c);
			if (lineWidth > 0 && lineWidth + w > maxWidth)
			{
				lines++;
				lineWidth = 0;
			}
			lineWidth += w;
			widest = Mathf.Max(widest, lineWidth);
		}
		mTextWidthPixels = Mathf.Max(1, widest + mEdge * 2);
		mTextHeightPixels = lines * lineHeight;
		if (mMaxHeightPixels > 0 && mTextHeightPixels > mMaxHeightPixels)
		{
			mTextHeightPixels = mMaxHeightPixels;
		}
	}

	protected virtual int CharWidth(char c)
	{
		float w = c >= 0x2E80 ? mFontSize : mFontSize * 0.5f;
		if (mIsBold)
		{
			w *= 1.1f;
		}
		return Mathf.Max(1, (int)Math.Ceiling(w));
	}

	protected static int NextPowerOfTwo(int value)
	{
		int p = 1;
		while (p < value)
		{
			p <<= 1;
		}
		return p;
	}
}
