/*
 * Draws a texture as a nine-slice frame inside a rect. Each corner keeps its texture size, the
 * edges and the center fill the space left between the corners, and the split lines come from
 * _StretchRect. Draw first builds a source rect in the texture for each of the nine parts, then
 * builds a matching destination rect. The four corners are drawn whenever their source is
 * non-empty. Each edge and the center is drawn only when its StretchType is Stretch.
 */
using System;
using UnityEngine;

	[Serializable]
	public class UiBackgroundPrefab : MonoBehaviour
	{
		[Serializable]
		public enum StretchType
		{
			Stretch,
			Tile
		}
	
		public Texture2D _Texture;
		/// <summary>
		/// left and top are the widths of the left column and top row. right and bottom are
		/// absolute texture coordinates where the right column and bottom row begin, not insets
		/// from the far edge.
		/// </summary>
		public RectOffset _StretchRect;
		public StretchType _LeftType;
		public StretchType _RightType;
		public StretchType _TopType;
		public StretchType _BottomType;
		/// <summary>
		/// Type for the middle part of the texture.
		/// </summary>
		public StretchType _CentenType;
		
		public UiBackgroundPrefab()
		{
			_Texture = null;
			_StretchRect = new RectOffset();
			_LeftType = StretchType.Stretch;
			_RightType = StretchType.Stretch;
			_TopType = StretchType.Stretch;
			_BottomType = StretchType.Stretch;
			_CentenType = StretchType.Stretch;
		}
		
		public virtual void Draw( Rect rect )
		{
			if( !_Texture )
				return;
			var hasAlpha = GuiCtrl.HasAlpha( _Texture );
			// A group is opened only when the rect is away from the origin, so in that case the slice
			// rects, which start at 0, are drawn inside it.
			var noTrans = rect.x == 0 && rect.y == 0;
			if( !noTrans )
				GUI.BeginGroup( rect );	
			// Source slices for a 64x64 texture with left=10, top=10, right=54, bottom=54: the
			// top-right corner is (54,0,10,10), the top edge is (10,0,44,10) and the center is
			// (10,10,44,44).
			var srcLTRect = new Rect( 0, 0, _StretchRect.left, _StretchRect.top );
			var srcRTRect = new Rect( _StretchRect.right, 0, _Texture.width - _StretchRect.right, _StretchRect.top );
			var srcLBRect = new Rect( 0, _StretchRect.bottom, _StretchRect.left, _Texture.height - _StretchRect.bottom );
			var srcRBRect = new Rect( _StretchRect.right, _StretchRect.bottom, _Texture.width - _StretchRect.right, _Texture.height - _StretchRect.bottom );
			var srcTopRect = new Rect( _StretchRect.left, 0, _StretchRect.right - _StretchRect.left, _StretchRect.top );
			var srcBottomRect = new Rect( _StretchRect.left, _StretchRect.bottom, _StretchRect.right - _StretchRect.left, _Texture.height - _StretchRect.bottom );
			var srcLeftRect = new Rect( 0, _StretchRect.top, _StretchRect.left, _StretchRect.bottom - _StretchRect.top ); 
			var srcRightRect = new Rect( _StretchRect.right, _StretchRect.top, _Texture.width - _StretchRect.right, _StretchRect.bottom - _StretchRect.top ); 
			var srcCentenRect = new Rect( _StretchRect.left, _StretchRect.top, _StretchRect.right - _StretchRect.left, _StretchRect.bottom - _StretchRect.top );
			
			// Corners are pinned to the rect's edges at their source size. Edges take the rect's
			// size minus the two corners beside them. With the texture above in a 200x100 rect,
			// the top-right corner lands at x=190, the top edge is (10,0,180,10) and the center is
			// (10,10,180,80).
			var drawLTRect = new Rect( 0, 0, _StretchRect.left, _StretchRect.top );
			var drawRTRect = new Rect( rect.width - srcRTRect.width, 0, srcRTRect.width, _StretchRect.top );
			var drawLBRect = new Rect( 0, rect.height - srcLBRect.height, _StretchRect.left, srcLBRect.height );
			var drawRBRect = new Rect( rect.width - srcRBRect.width, rect.height - srcRBRect.height, srcRBRect.width, srcRBRect.height );
			var drawTopRect = new Rect( _StretchRect.left, 0, rect.width - drawLTRect.width - drawRTRect.width, _StretchRect.top );
			var drawBottomRect = new Rect( _StretchRect.left, rect.height - srcBottomRect.height, rect.width - drawLBRect.width - drawRBRect.width, srcBottomRect.height );
			var drawLeftRect = new Rect( 0, _StretchRect.top, _StretchRect.left, rect.height - drawLTRect.height - drawLBRect.height );
			var drawRightRect = new Rect( rect.width - srcRightRect.width, _StretchRect.top, srcRightRect.width, rect.height - drawRTRect.height - drawRBRect.height );
			// The center spans the gap left by the corners: its width comes from the top edge and
			// its height from the left edge.
			var drawCentenRect = new Rect( _StretchRect.left, _StretchRect.top, drawTopRect.width, drawLeftRect.height );
			
			// A corner whose source has zero width or height is skipped, so a _StretchRect with 0
			// on a side draws no corners there.
			if( srcLTRect.width > 0 && srcLTRect.height > 0 )
				UiRender.DrawTexture( drawLTRect, _Texture, srcLTRect, hasAlpha );
			
			if( srcRTRect.width > 0 && srcRTRect.height > 0 )
				UiRender.DrawTexture( drawRTRect, _Texture, srcRTRect, hasAlpha );
			
			if( srcLBRect.width > 0 && srcLBRect.height > 0 )
				UiRender.DrawTexture( drawLBRect, _Texture, srcLBRect, hasAlpha );
			
			if( srcRBRect.width > 0 && srcRBRect.height > 0 )
				UiRender.DrawTexture( drawRBRect, _Texture, srcRBRect, hasAlpha );
			
			if( _TopType == StretchType.Stretch )
			{
				UiRender.DrawTexture( drawTopRect, _Texture, srcTopRect, hasAlpha );
			}
			
			if( _BottomType == StretchType.Stretch )
			{
				UiRender.DrawTexture( drawBottomRect, _Texture, srcBottomRect, hasAlpha );
			}
			
			if( _LeftType == StretchType.Stretch )
			{
				UiRender.DrawTexture( drawLeftRect, _Texture, srcLeftRect, hasAlpha );
			}
			
			if( _RightType == StretchType.Stretch )
			{
				UiRender.DrawTexture( drawRightRect, _Texture, srcRightRect, hasAlpha );
			}
			
			if( _CentenType == StretchType.Stretch )
			{
				UiRender.DrawTexture( drawCentenRect, _Texture, srcCentenRect, hasAlpha );
			}
			
			// Must mirror the BeginGroup condition above so that groups stay balanced.
			if( !noTrans )
				GUI.EndGroup();
		}
	}
