/*
 * Describes a number strip texture holding ten equal-width glyphs side by side, plus a spacing
 * value. Glyph width is the texture width divided by 10 in integer division (a 205-wide texture
 * gives 20), and height is the full texture height.
 */
using System;
using UnityEngine;

	[Serializable]
	public class UiNumberPrefab : MonoBehaviour
	{
		public Texture2D _NumberTexture;
		public int _NumberSpace;
		
		public UiNumberPrefab()
		{
		}

		public virtual int GetNumberSpace()
		{
			return _NumberSpace;
		}

		public virtual Texture2D GetNumberTexture()
		{
			return _NumberTexture;
		}
		
		/// <summary>
		/// Throws NullReferenceException if no texture is assigned.
		/// </summary>
		public virtual int GetNumberWidth()
		{
			return _NumberTexture.width / 10;
		}
		
		public virtual int GetNumberHeight()
		{
			return _NumberTexture.height;
		}
	}
