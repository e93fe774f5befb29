/*
 * Blinks a 256 by 256 icon centred on the default screen, toggling every 0.2 seconds and playing a
 * sound each time it appears. It lives until removed.
 */
using UnityEngine;

public class SEReverseIcon : ScreenEffect
{
	readonly string TEXTURE_PATH = "Effect/Screen/ReverseIcon";

	readonly float 	SHOW_INV		= 0.2f;
	readonly int	SHOW_WIDTH		= 256;
	readonly int	SHOW_HEIGHT		= 256;
	
	UnityTexture	mIconTexture	= null;
	bool			mShowState		= false;
	float			mTickTime		= 0;
	
	public SEReverseIcon()
	{
		mIconTexture = mRenderer.CreateTexture( TEXTURE_PATH, EUnityTexShader.AlphaBlend_VertexAlpha );
		mShowState = false;
		mTickTime = 0;
		
		SetLifeType( EScreenEffectLife.Alway );
		SetAutoDelete( false );
	}

	protected override void Deactivate()
	{
		mRenderer.ClearRenderList();
	}
	
	protected override void DoUpdate( float deltaTime )
	{
		mTickTime += deltaTime;
		if( mTickTime >= SHOW_INV )
		{
			// Subtracting the interval rather than zeroing keeps leftover time, so the rate holds
			// over uneven frames. At most one toggle happens per update.
			mTickTime -= SHOW_INV;
			mShowState = !mShowState;
		}
		else
			return;
		
		mRenderer.ClearRenderList();
		if( mShowState )
		{
			// Centring example: a default width of 1200 gives x = (1200 - 256) >> 1 = 472.
			mRenderer.AddQuad( 
				new Rect( 
					( GameParam.GetDefaultWidth() - SHOW_WIDTH ) >> 1, 
					( GameParam.GetDefaultHeight() - SHOW_HEIGHT ) >> 1,
					SHOW_WIDTH, 
					SHOW_HEIGHT 
				),
				new Rect( 0, 0, 1, 1 ),
				mIconTexture,
				true
			);

			Singleton<SoundManager>.Instance().PlaySound(ESndGameSound.ResetTag);
		}
	}
	
	public override void ResetPassTime()
	{
		base.ResetPassTime();
		mShowState = false;
		mTickTime = 0;
	}
}
