/*
 * Static helpers for Unity's immediate-mode GUI. CalcTexFontSize measures one line of text on a
 * shared scratch texture. DrawTexFont aligns a built font texture by the style's anchor and draws
 * shadow, outline, text and underline in that order, so later layers cover earlier ones.
 * DrawTexture draws a picture stretched or at its own size. Both draw methods return at once
 * outside Repaint events.
 */
using System;
using UnityEngine;

/// <summary>
/// Draws the rich-text label's pieces: font textures in a text style (shadow and outline under
/// the text, aligned in the rect) and pictures in a texture style.
/// </summary>
[Serializable]
public class UIDraw
{
	// Scratch texture for measuring text.
	[NonSerialized]
	private static UnityFontTexture mMeasureTexture = new UnityFontTexture();

	public static Vector2 CalcTexFontSize(string text, UIDrawTexFontStyle style)
	{
		if (string.IsNullOrEmpty(text) || style == null)
		{
			return Vector2.zero;
		}
		mMeasureTexture.Text = text;
		mMeasureTexture.FontName = style.GetFontName();
		mMeasureTexture.FontSize = style.GetFontSize();
		mMeasureTexture.IsBold = style.IsBold();
		mMeasureTexture.IsItalic = style.IsItalic();
		mMeasureTexture.IsSingleline = true;
		return new Vector2(mMeasureTexture.TextWidthPixels, mMeasureTexture.TextHeightPixels);
	}

	public static void DrawTexFont(Rect rect, UnityFontTexture fontTexture, UIDrawTexFontStyle style)
	{
		if (fontTexture == null || style == null || Event.current.type != EventType.Repaint)
		{
			return;
		}
		if (fontTexture.IsDirty)
		{
			fontTexture.Update();
		}
		Vector2 size = new Vector2(fontTexture.TextWidthPixels, fontTexture.TextHeightPixels);
		// Aligns by the text's pixel size, not the texture's: 100x20 text centred in a 300x60 rect
		// at (0,0) starts at (100,20).
		Vector2 pos = AlignIn(rect, size, style.GetTextAlign());
		// The texture holds the text at its top; the rest of it lies below.
		Rect texRect = new Rect(pos.x, pos.y, fontTexture.WidthPixels, fontTexture.HeightPixels);
		UnityTexFont texFont = Singleton<UnityTexFont>.Instance();
		if (style.IsExtendShadow())
		{
			// Shadow: the same texture in the shadow colour, one pixel right and down.
			UiDraw.Atom_DrawTextureFast(new Rect(texRect.x + 1, texRect.y + 1, texRect.width, texRect.height), fontTexture.Texture, ScaleMode.StretchToFill, texFont.GetUIDrawMaterial(style.GetExtendShadowColor()));
		}
		if (style.IsExtendEdge())
		{
			// Outline: four copies at the diagonal offsets (-1,-1), (-1,1), (1,-1) and (1,1),
			// drawn before the text so only their rims show.
			for (int dx = -1; dx <= 1; dx += 2)
			{
				for (int dy = -1; dy <= 1; dy += 2)
				{
					UiDraw.Atom_DrawTextureFast(new Rect(texRect.x + dx, texRect.y + dy, texRect.width, texRect.height), fontTexture.Texture, ScaleMode.StretchToFill, texFont.GetUIDrawMaterial(style.GetExtendEdgeColor()));
				}
			}
		}
		UiDraw.Atom_DrawTextureFast(texRect, fontTexture.Texture, ScaleMode.StretchToFill, texFont.GetUIDrawMaterial(style.GetColor()));
		if (style.IsExtendUnderline())
		{
			// GUI.color tints the black texture to the underline colour, and is restored so later
			// GUI drawing is untinted.
			Color saved = GUI.color;
			GUI.color = style.GetExtend_Underline().GetColor();
			// One pixel high, on the last pixel row of the text and as wide as the text.
			GUI.DrawTexture(new Rect(pos.x, pos.y + size.y - 1, size.x, 1), Singleton<UiManager>.Instance().GetBlackTexture());
			GUI.color = saved;
		}
	}

	public static void DrawTexture(Rect rect, Texture texture, UIDrawTextureStyle style)
	{
		if (!texture || Event.current.type != EventType.Repaint)
		{
			return;
		}
		// Blending is on without a style. With auto alpha it follows whether the texture has
		// alpha; otherwise it takes the style's flag.
		bool alpha = style == null || (style.IsAutoAlphaBlend() ? UiDefine.TexHasAlpha(texture) : style.IsAlphaBlend());
		if (style == null || style.GetDrawType() != EUITexDrawType.Normal)
		{
			GUI.DrawTexture(rect, texture, ScaleMode.StretchToFill, alpha);
			return;
		}
		// Normal: the picture at its own size, placed by the alignment.
		Vector2 size = new Vector2(texture.width, texture.height);
		float x = rect.x;
		float y = rect.y;
		// A picture larger than the rect gets a negative offset: 120 wide, centred in 100, starts
		// 10 left of the rect.
		if (style.GetAlignHorizontal() == EUITexAlign_H.Center) x += (rect.width - size.x) / 2;
		else if (style.GetAlignHorizontal() == EUITexAlign_H.Right) x += rect.width - size.x;
		if (style.GetAlignVertical() == EUITexAlign_V.Center) y += (rect.height - size.y) / 2;
		else if (style.GetAlignVertical() == EUITexAlign_V.Bottom) y += rect.height - size.y;
		GUI.DrawTexture(new Rect(x, y, size.x, size.y), texture, ScaleMode.StretchToFill, alpha);
	}

	/// <summary>
	/// The anchor's horizontal and vertical parts apply separately, and left and upper keep the
	/// rect's corner. So LowerRight with a 300x60 rect and a 100x20 size adds (200,40).
	/// </summary>
	protected static Vector2 AlignIn(Rect rect, Vector2 size, TextAnchor anchor)
	{
		float x = rect.x;
		float y = rect.y;
		switch (anchor)
		{
		case TextAnchor.UpperCenter: case TextAnchor.MiddleCenter: case TextAnchor.LowerCenter:
			x += (rect.width - size.x) / 2;
			break;
		case TextAnchor.UpperRight: case TextAnchor.MiddleRight: case TextAnchor.LowerRight:
			x += rect.width - size.x;
			break;
		}
		switch (anchor)
		{
		case TextAnchor.MiddleLeft: case TextAnchor.MiddleCenter: case TextAnchor.MiddleRight:
			y += (rect.height - size.y) / 2;
			break;
		case TextAnchor.LowerLeft: case TextAnchor.LowerCenter: case TextAnchor.LowerRight:
			y += rect.height - size.y;
			break;
		}
		return new Vector2(x, y);
	}
}
