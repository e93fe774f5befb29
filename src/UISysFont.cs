/*
 * Describes a system font by name, size and style, and OnValid reports true. The default
 * constructor starts with size 0 and an empty name.
 */
using System;
using UnityEngine;

	[Serializable]
	public class UISysFont : UIComponent
	{
		public int _FontSize;
		public FontStyle _FontStyle;
		public string _FontName;
		
		/// <summary>
		/// Only the style has a setter, so size and name change only through the public fields or
		/// this copy.
		/// </summary>
		public UISysFont()
		{
			_FontSize = 0;
			_FontStyle = FontStyle.Normal;
			_FontName = String.Empty;
		}
		
		/// <summary>
		/// Field-by-field copy; a null argument throws NullReferenceException.
		/// </summary>
		public UISysFont( UISysFont other )
		{
			_FontSize = other._FontSize;
			_FontStyle = other._FontStyle;
			_FontName = other._FontName;
		}

		public virtual int GetFontSize()
		{
			return _FontSize;
		}
		
		public virtual string GetFontName()
		{
			return _FontName;
		}
		
		public virtual FontStyle GetFontStyle()
		{
			return _FontStyle;
		}
		
		public virtual void SetFontStyle( FontStyle fontStyle )
		{
			_FontStyle = fontStyle;
		}
		
		protected override void OnInitRes()//基类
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
