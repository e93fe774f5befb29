/*
 * Loops a 2 by 2 sheet of full-screen speed lines, advancing one cell every 0.08 seconds. Each
 * step it picks the sheet from the host player's craft: the shadow sheet when the craft cannot
 * collide, the boost sheet while its car AI is speeding up, otherwise the normal one. AnimShow and
 * AnimHide start a 0.1-second transition. Once it settles, the shown or hidden state sets the
 * sheet to opaque or transparent.
 */
using UnityEngine;

public class SEWindLine : ScreenEffect
{
	public readonly string TEXTURE_PATH			= "Effect/Screen/ZhenChanPinMo";

	public readonly string TEXTURE_N2O_PATH		= "Effect/Screen/PinMo";

    public readonly string TEXTURE_SHADOW_PATH  = "Effect/Screen/Shadow";

	public readonly int ROW						= 2;
	public readonly int LINE					= 2;
	
	public readonly float CHANGE_INV			= 0.08f;
	
	int mIndex							= 0;
	UnityTexture mPmTexture				= null;
	UnityTexture mPmTextureN2o			= null;
    UnityTexture mPmTextureShadow       = null;
	float mBlockW						= 0;
	float mBlockH						= 0;
	float mTickTime						= 0;
	
	public SEWindLine()
	{
		mPmTexture = mRenderer.CreateTexture( TEXTURE_PATH, EUnityTexShader.AlphaBlend );
		mPmTextureN2o = mRenderer.CreateTexture( TEXTURE_N2O_PATH, EUnityTexShader.AlphaBlend );
        mPmTextureShadow = mRenderer.CreateTexture( TEXTURE_SHADOW_PATH, EUnityTexShader.AlphaBlend );
		mBlockW = 1.0f / ROW;
		mBlockH = 1.0f / LINE;
		mTickTime = 0;
		
		mIndex = 0;
		
		SetLifeType( EScreenEffectLife.Alway );
		SetAutoDelete( false );
	}
	
    public readonly float ANIM_TIME             = 0.1f;
    private float mAnimEscapedTime              = 0f;
    private bool mAnimShowEff                   = true;
    private float mAnimProcess                  = 1f;

    /// <summary>
    /// A new transition starts only if the last one finished. Otherwise only the direction flips
    /// and the running one continues.
    /// </summary>
    public virtual void AnimShow()
    {
        mAnimShowEff = true;
        if (mAnimProcess >= 1.0f)
        {
            mAnimEscapedTime = 0f;
            mAnimProcess = 0f;
        }
    }

    /// <summary>
    /// Does nothing when already hidden, so repeated calls do not restart the transition.
    /// </summary>
    public virtual void AnimHide()
    {
        if (mAnimShowEff)
        {
            mAnimShowEff = false;
            if (mAnimProcess >= 1.0f)
            {
                mAnimEscapedTime = 0f;
                mAnimProcess = 0f;
            }
        }
    }

	protected override void DoUpdate( float deltaTime )
	{
        mTickTime += deltaTime;
		if( mTickTime >= CHANGE_INV )
		{
			mTickTime -= CHANGE_INV;
			++mIndex;
		}
		else
			return;
		
		
		// After the fourth cell the index wraps back to 0.
		if( mIndex >= ROW * LINE || mIndex < 0 )
			mIndex = 0;
		
		// Index 3 gives x = 1 and y = 1, so the quad samples the 0.5 by 0.5 block starting at
		// (0.5, 0.5).
		int x = mIndex  % ROW;
		int y = mIndex / LINE;
		
		mRenderer.ClearRenderList();
		
		float u = x * mBlockW;
		float v = y * mBlockH;

        UnityTexture tex = null;

        // The craft state is read fresh at each step, so a change shows on the next cell.
        if (!((Player)Singleton<PlayerManager>.Instance().GetHostPlayer()).GetPlayerCraft().CanCollision())
        {
            tex =  mPmTextureShadow;
        }
        else
        {
            if (((Player)Singleton<PlayerManager>.Instance().GetHostPlayer()).
            GetPlayerCraft().
            GetCarAi().IsSpeedUp)
                tex = mPmTextureN2o;
            else
                tex = mPmTexture;
        }

        // Progress advances only on updates that reach this point, which is once per cell step.
        // Once settled, shown means alpha 1 and hidden means alpha 0.
        if( mAnimProcess < 1.0f )
        {
            mAnimProcess = Mathf.Clamp( (mAnimEscapedTime + deltaTime) / ANIM_TIME, 0f, 1.0f );
            float a0 = 0f; float a1 = 1.0f;
           
            if( mAnimShowEff ) { a0 = 0f; a1 = 1.0f; }
            else { a0 = 1.0f; a1 = 0f; }

            float osAlpha = MathExf.EaseLinear( a0, a1, mAnimProcess);
            tex.SetMatColor(new Color(1f, 1f, 1f, 1f));
            mAnimEscapedTime += deltaTime;
        }
        else if( mAnimShowEff )
            tex.SetMatColor(new Color(1f, 1f, 1f, 1f));
        else
            tex.SetMatColor(new Color(1f, 1f, 1f, 0f));

		mRenderer.AddQuad(
			new Rect( 0, 0, 1200, 720),
			new Rect( u, v, mBlockW, mBlockH ),
			tex,
			true
		);
	}
	
	/// <summary>
	/// Restarts at the first cell with no carried-over time.
	/// </summary>
	public override void ResetPassTime()
	{
		base.ResetPassTime();
		mIndex = 0;
		mTickTime = 0;
	}
}
