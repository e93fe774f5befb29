/*
 * Draws the small-map background at its texture size at (3, 106), aligned to the top-right. The
 * quad is added only when the render list is empty, so it is built once and rebuilt if the list
 * gets cleared.
 */
using UnityEngine;

public class SESmallMapBg : ScreenEffect
{
	readonly string TEXTURE_PATH	= "UiTexture/InGame/SmallMapBg";
	UnityTexture mBgTexture			= null;
	int mPosX						= 3;
	int mPosY						= 106;
	
	public SESmallMapBg()
	{
		mBgTexture = GetRenderer().CreateTexture( TEXTURE_PATH, EUnityTexShader.AlphaBlend );

		mPosX = 3; 
		mPosY = 106;
		
		SetLifeType( EScreenEffectLife.Alway );
		SetAutoDelete( false );
	}
	
	protected override void DoUpdate( float deltaTime )
	{	
		if ( GetRenderer().GetQuadCount() <= 0 )
		{
			UnityQuad quad = GetRenderer().AddQuad(new Rect(mPosX, mPosY, mBgTexture.GetWidth(), mBgTexture.GetHeight()), mBgTexture, true);
			quad.SetResolutionAlign(UnityQuadAlign_Horizontal.Right, UnityQuadAlign_Vertical.Top);
		}	
	}
}
