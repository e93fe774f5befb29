/*
 * A button that also draws its own box over itself: Draw renders the button first, then the box
 * inside the button's rect.
 */
using System;
using UnityEngine;

	[Serializable]
	public class UiBoxButton : UiButton
	{
		public UiBox mBox;
	
		public UiBoxButton()
		{
			mBox = new UiBox();
		}
	
		/// <summary>
		/// The box is rebuilt from the other button's box rather than shared with it.
		/// </summary>
		public UiBoxButton( UiBoxButton other ) : base( other )
		{
			mBox = new UiBox( other.mBox );
		}
		
		public virtual void SetBoxTexture( Texture2D tex )
		{
			mBox.SetTexture( tex );
		}
	
		protected override void Draw( UiRenderState renderState )
		{
			base.Draw( renderState );
			// Inside the group, the box's coordinates are relative to the button's rect.
			GUI.BeginGroup( GetRect() );
				mBox.Render( renderState );
			GUI.EndGroup();
		}
	}
