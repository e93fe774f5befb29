/*
 * Adds a separator texture, the spaces on each side of it and its vertical offset to the number
 * prefab. The width and height getters read the texture directly, so they require _SplitTexture to
 * be assigned.
 */
using System;
using UnityEngine;

	[Serializable]
	public class UiTimePrefab : UiNumberPrefab
	{
		public Texture2D _SplitTexture;
		
		public int _SplitLeftSpace;
		
		public int _SplitRightSpace;
		
		public int _SplitOffsetY;
		
		public UiTimePrefab()
		{
		}
		
		public virtual Texture2D GetSplitTexture()
		{
			return _SplitTexture;
		}
		
		public virtual int GetSplitWidth()
		{
			return _SplitTexture.width;
		}
		
		public virtual int GetSplitHeight()
		{
			return _SplitTexture.height;
		}
		
		public virtual int GetSplitLeftSpace()
		{
			return _SplitLeftSpace;
		}
		
		public virtual int GetSplitRightSpace()
		{
			return _SplitRightSpace;
		}
		
		public virtual int GetSplitOffsetY()
		{
			return _SplitOffsetY;
		}
	}
