/*
 * Fades a full-screen black quad out over half a second, easing alpha from 1 toward 0 by elapsed
 * fraction. The constructor's DoUpdate(0) places the opaque quad before the first frame.
 */
using UnityEngine;

public class SEFadeOutBlack : ScreenEffect
{
	readonly float LIFE_TIME			= 0.5f;

	float			mTickTime			= 0;
	
	public SEFadeOutBlack()
	{
		SetLifeType( EScreenEffectLife.LimitTime );
		SetLifeTime( LIFE_TIME );
		SetAutoDelete( true );
		
		DoUpdate( 0 );
	}
	
	protected override void DoUpdate( float deltaTime )
	{
		mTickTime += deltaTime;
		
		if( mTickTime <= LIFE_TIME )
		{
			mRenderer.ClearRenderList();
				
			float alpha = MathExf.EaseInQuad( 1.0f, 0.0f, mTickTime / LIFE_TIME );
            Color c = Color.black;
            c.a = alpha;
			mRenderer.AddQuad( new Rect(0, 0, 1200, 720), c);	
		}
	}
}
