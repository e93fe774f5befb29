/*
 * Holds a font asset, a size and a style for UI text, with a getter and setter for each. Size
 * starts at 0 and the font at null until they are set. OnValid reports true, and the other
 * lifecycle hooks are empty.
 */
using System;
using UnityEngine;

	[Serializable]
	public class UIFont : UIComponent
	{
		public int _FontSize;
		public FontStyle _FontStyle;
		public Font _Font;
		
		public UIFont()
		{
			_FontSize = 0;
			_FontStyle = FontStyle.Normal;
			_Font = null;
		}
		
		/// <summary>
		/// Copies the three fields, sharing the same Font object because Font is a reference type;
		/// a null argument throws NullReferenceException.
		/// </summary>
		public UIFont( UIFont other )
		{
			_FontSize = other._FontSize;
			_FontStyle = other._FontStyle;
			_Font = other._Font;
		}
		
		public virtual int GetFontSize()
		{
			return _FontSize;
		}
		
		public virtual void SetFontSize( int size )
		{
			_FontSize = size;
		}
		
		public virtual Font GetFont()
		{
			return _Font;
		}
		
		public virtual void SetFont( Font font )
		{
			_Font = font;
		}
		
		public virtual FontStyle GetFontStyle()
		{
			return _FontStyle;
		}
		
		public virtual void SetFontStyle( FontStyle fontStyle )
		{
			_FontStyle = fontStyle;
		}
	
		protected override void OnInitRes()
		{
		}
		
		protected override bool OnValid()
		{
			return true;
		}
		
		protected override void OnBeforeDestroy()
		{
		}
	}
