/*
 * Runs a 4-second race-start countdown that shows 3, 2 and 1 for one second each, then the begin
 * image. A sound plays whenever the number changes. DoUpdate finds the number and the time into
 * its second. ProcessNumber then animates the image through grow-in, hold and stretch-out phases.
 * The sound handle is kept so that the next cue or Deactivate deletes it.
 */
using UnityEngine;

public class SEStartCountDown : ScreenEffect
{
	readonly string ONE_TEXTURE_PATH = "Effect/Screen/CountDown/1";
	readonly string TWO_TEXTURE_PATH = "Effect/Screen/CountDown/2";
	readonly string THREE_TEXTURE_PATH = "Effect/Screen/CountDown/3";
	readonly string BEGIN_TEXTURE_PATH = "Effect/Screen/CountDown/begin";
	
	UnityTexture mOneTexture	= null;
	UnityTexture mTwoTexture	= null;
	UnityTexture mThreeTexture	= null;
	UnityTexture mBeginTexture	= null;
	
	/// <summary>
	/// Starting at -1, which matches no number, makes the first update always play a sound.
	/// </summary>
	int mCurNum			= -1;
	float mTickTime		= 0;
	Sound mSound		= null;
	
	public SEStartCountDown()
	{
		mOneTexture		= mRenderer.CreateTexture( ONE_TEXTURE_PATH, EUnityTexShader.AlphaBlend_VertexAlpha );
		mTwoTexture		= mRenderer.CreateTexture( TWO_TEXTURE_PATH, EUnityTexShader.AlphaBlend_VertexAlpha );
		mThreeTexture	= mRenderer.CreateTexture( THREE_TEXTURE_PATH, EUnityTexShader.AlphaBlend_VertexAlpha );
		mBeginTexture	= mRenderer.CreateTexture( BEGIN_TEXTURE_PATH, EUnityTexShader.AlphaBlend_VertexAlpha );
		mCurNum			= -1;
		mTickTime		= 0;
		mSound			= null;
		
		SetLifeType( EScreenEffectLife.LimitTime );
		SetAutoDelete( true );
		
		SetLifeTime( 4.0f );
	}

	protected override void Activate()
	{
		//do nothing
	}

	protected override void Deactivate()
	{
		if( mSound != null )
			mSound.Delete();
	}

	protected override void DoUpdate(float deltaTime)
	{
		mTickTime += deltaTime;
		
		float process = 0;
		
		int oldNum = mCurNum;
		// From 3 seconds the begin image shows, with process counting up from 0. The closing sound
		// plays once on entry.
		if( mTickTime >= 3.0f )
		{
			mCurNum = 0;
			process = mTickTime - 3.0f;
			if( oldNum != mCurNum )
			{
				if( mSound != null )
					mSound.Delete();

				mSound = Singleton<SoundManager>.Instance().PlaySound(ESndGameSound.BeginCountDown_Over);
			}
		}
		else
		{
			// At 0.4 s, ceil(2.6) = 3 and process = 0.4. At 1.3 s, ceil(1.7) = 2 and process = 1.3
			// - 1 = 0.3.
			mCurNum = Mathf.CeilToInt( 3 - mTickTime );
			process = mTickTime - ( 3 - mCurNum );
			if( oldNum != mCurNum )
			{
				if( mSound != null )
					mSound.Delete();

				mSound = Singleton<SoundManager>.Instance().PlaySound(ESndGameSound.BeginCountDown_Ding);
			}
		}
		
		UnityTexture tex = null;
		switch( mCurNum )
		{
		case 0:
			tex = mBeginTexture;
			break;

		case 1:
			tex = mOneTexture;
			break;
			
		case 2:
			tex = mTwoTexture;
			break;
			
		case 3:
			tex = mThreeTexture;
			break;
			
		default:
			return;
		}
		
		ProcessNumber( process, tex );

	}

	void ProcessNumber( float process, UnityTexture tex )
	{
		float timeScale = 0.2f;
		float timeFull = 0.2f;
		float timeOut = 0.15f;
		
		float maxWidthPlus = 20;
		float maxHeightPlus = 500;

		float maxWidth = 70;
		float maxHeight = 70;
		
		mRenderer.ClearRenderList();
		
		float scale;
		float w, h;
		// Phase one, the first 0.2 s: the image is shown at twice texture size, its width reduced
		// by up to 20, and scale is passed as the last argument. At process 0.1, scale is 0.5 and
		// width is 2*texW - 10.
		if( process <= timeScale )
		{
			scale = Mathf.Lerp( 0, 1, process != 0 ? process / timeScale : 0 );
			w = tex.GetWidth() << 1;
			h = tex.GetHeight() << 1;
			
			w = w - ( 1 - scale ) * maxWidthPlus;
			
			mRenderer.AddQuad( 
				new Rect(  ( 1200 - w ) / 2, ( ( tex.GetHeight() << 1 ) - h ) / 2 + maxHeight, w, h ), 
				new Rect( 0, 0, 1, 1 ), 
				tex, 
				true, 
				scale );
		}
		else if( process <= timeScale + timeFull )
		{
			// Phase two, 0.2 to 0.4 s: the image holds at twice texture size, centred on a
			// 1200-wide screen with its top at y 70.
			w = tex.GetWidth() << 1;
			h = tex.GetHeight() << 1;
			mRenderer.AddQuad( 
				new Rect(  ( 1200 - w ) / 2, ( ( tex.GetHeight() << 1 ) - h ) / 2 + maxHeight, w, h ), 
				new Rect( 0, 0, 1, 1 ), 
				tex, 
				true );
		}
		else if( process <= timeScale + timeFull + timeOut )
		{
			// Phase three, 0.4 to 0.55 s: width grows by up to 500 and height by up to 70, while
			// the last argument falls from 1 to 0. At process 0.475, w gains 250, h gains 35, and
			// y moves 17.5 above 70. After 0.55 s nothing is drawn.
			scale = Mathf.Lerp( 0, 1, ( process - timeScale - timeFull ) / ( timeOut ) );
			w = scale * maxHeightPlus + ( tex.GetWidth() << 1 );
			h = scale * maxWidth + ( tex.GetHeight() << 1 );

			mRenderer.AddQuad( 
				new Rect(  ( 1200 - w ) / 2, ( ( tex.GetHeight() << 1 ) - h ) / 2 + maxHeight, w, h ), 
				new Rect( 0, 0, 1, 1 ),
				tex,
				true,
				1 - scale );
		}
	}
}
