/*
 * Image button that picks a normal, hover, pressed or disabled texture each draw and sends down,
 * up and click messages through GetMsg. Draw runs the hit test and capture: a left press inside
 * takes capture and sends OnButtonDown, holding it with capture sets the Press state, and a
 * release inside sends OnButtonUp and then OnButtonClick. Tick reads that state to ease the
 * control's scale toward mPressScale while pressed and back to one otherwise, and also advances
 * the reflection light that main buttons draw with. ButtonScaleAnim holds a switch and a factor
 * that enlarge the draw rect.
 */
using System;
using UnityEngine;

#region ButtonScaleAnim

/// <summary>
/// mDelScale starts at 1, so turning on mPlayAnim changes nothing until another factor is set.
/// </summary>
[Serializable]
public class ButtonScaleAnim
{
	public	bool		mPlayAnim;
	public	float		mDelScale;
	
	public ButtonScaleAnim()
	{
		mDelScale	=	1f;
	}
	
	public ButtonScaleAnim( ButtonScaleAnim other )
	{
		mPlayAnim	=	other.mPlayAnim;
		mDelScale	=	other.mDelScale;
	}
}

[System.Serializable]
public class UiButton : UiControl
{
	// 按钮状态
	[System.Serializable]
	public enum EState
	{
		Normal = 0,
		Hover,
		Press,
		Disable
	}

	// The type a button passes to OnButtonClick; a left click is 0.
	public enum CLICK_TYPE
	{
		CLICK = 0
	}

	public enum eAction
	{
		UIACTION_CLICK = 0
	}
	
	[SerializeField]
	public Texture2D mNormalTexture;
	[SerializeField]
	public Texture2D mHoverTexture;
	[SerializeField]
	public Texture2D mPressedTexture;
	[SerializeField]
	public Texture2D mDisableTexture;
	/// <summary>
	/// On by default; Init and Draw then use the normal texture's pixel size instead of the set
	/// size.
	/// </summary>
	[SerializeField]
	public bool	  _AutoFitSize;
	/// <summary>
	/// Optional hit mask: when set, only pixels with alpha above 0 count as hits.
	/// </summary>
	[SerializeField]
	public Texture2D _AlphaHitTest;

    /// <summary>
    /// When _useShowRect is set, Draw paints into _showRect as given, so neither auto-fit nor the
    /// scale-animation rect affects the drawn area.
    /// </summary>
    [SerializeField]
    public bool _useShowRect;
    [SerializeField]
    public Rect _showRect;
	
	public	NineSlicing		mNineSlicing;
    public  ESndUiSound     mSoundType;

    /// <summary>
    /// Draw resets this to Normal every pass and sets Press only while the left button is held with
    /// capture and a pressed texture exists; Tick and OnMouseButtonUp read it.
    /// </summary>
    protected EState _State   = EState.Normal;
    public	ButtonScaleAnim	mScaleAnim;
	public	bool			mIsMainButton;	//是否是登录界面上的那些按钮
	public	bool			mPressScaleAnim	=	true;	//按下按钮是否改变大小

    public UiButton()
    {
        mNormalTexture = null;
        mHoverTexture = null;
        mPressedTexture = null;
        mDisableTexture = null;
        _AutoFitSize = true;
        _AlphaHitTest = null;
        _State = EState.Normal;
        mSoundType = ESndUiSound.None;
		mNineSlicing	=	new NineSlicing();
		mScaleAnim		=	new ButtonScaleAnim();
		mIsMainButton	=	false;
    }
    public UiButton(UiButton other):base(other)
    {
        mNormalTexture = other.mNormalTexture;
        mHoverTexture = other.mHoverTexture;
        mPressedTexture = other.mPressedTexture;
        mDisableTexture = other.mDisableTexture;
        _AutoFitSize = other._AutoFitSize;
        _AlphaHitTest = other._AlphaHitTest;
        _State = other._State;
        mSoundType = other.mSoundType;
		mNineSlicing	=	new NineSlicing( other.mNineSlicing );
		mScaleAnim	=	new ButtonScaleAnim( other.mScaleAnim );
		mIsMainButton	=	other.mIsMainButton;
		mPressScaleAnim	=	other.mPressScaleAnim;
    }
	
	
	
	public	virtual	void	SetPressScale( Vector2	scale )
	{
		mPressScale	=	scale;
	}
	
	// 设置图片
	public virtual void SetTextureNormal(Texture2D tex)
	{
		mNormalTexture = tex;
	}
	public virtual Texture2D GetTextureNormal()
	{
		return mNormalTexture;
	}
	public virtual void SetTextureHover(Texture2D tex)
	{
		mHoverTexture = tex;
	}
	public virtual Texture2D GetTextureHover()
	{
		return mHoverTexture;
	}
	public virtual void SetTexturePressed(Texture2D tex)
	{
		mPressedTexture = tex;
	}
	public virtual Texture2D GetTexturePressed()
	{
		return mPressedTexture;
	}
	public virtual void SetTextureDisable(Texture2D tex)
	{
		mDisableTexture = tex;
	}
	public virtual Texture2D GetTextureDisable()
	{
		return mDisableTexture;
	}
	public virtual void	SetTexNormalAndPressed( Texture2D	tex )
	{
		// With one texture for both states, pressing shows no texture change, but the Press state
		// and scale ease still apply because the pressed texture is non-null.
		mPressedTexture	=	mNormalTexture	=	tex;
	}
	public virtual void SetAutoSize( bool auto )
	{
		_AutoFitSize = auto;
	}
	
	/// <summary>
	/// 主按钮的参数
	/// </summary>
	private		float	mTest				=	13;//插值缩放时的权重值
	private		Vector2	mPressScale			=	new Vector2( 0.8f, 0.8f );	//按下按钮的大小
	private		float	mMainTextureReflectSpeed;  //反射光的速度 
	private		float	mReflectionTimePass;///纹理反光,光动过去的时间
    public override void Tick(float deltaTime)
    {
        if (mIsMainButton)
        {
            mReflectionTimePass += deltaTime;
            // Same light timing as UiBox: x = (t mod π)·3, and the value is sin(x) where cos(x) >
            // 0 and 0 elsewhere.
            float x = mReflectionTimePass % Mathf.PI * 3;
            float f1, f2;
            
            f1 = Mathf.Sin(x); f2 = Mathf.Cos(x);
        	f2 = ( f2 < 0 )?0:f2;
        	f2 = f2 != 0 ? Mathf.Sign(f2) : 0;
            mMainTextureReflectSpeed = f1 * f2;
            if( mMainTextureReflectSpeed < 0 )
                mMainTextureReflectSpeed = 0;
                
            if( mReflectionTimePass > Mathf.PI )
            	mReflectionTimePass = 0;
        }

		if( mPressScaleAnim )	//按下按钮会产生缩放
		{
			if( UiButton.EState.Press == _State )	//缩放
			{
				// The lerp weight is deltaTime·13, which Vector2.Lerp clamps to 1. Example: at
				// deltaTime 0.02 the weight is 0.26, so a scale of 1 becomes 1 + (0.8 − 1)·0.26 ≈
				// 0.948 in one tick; a deltaTime of 1/13 or more snaps straight to the target.
				_PivotRotateAndScale._Scale	=	Vector2.Lerp( _PivotRotateAndScale._Scale, mPressScale, deltaTime * mTest );
	        }
			else
				_PivotRotateAndScale._Scale	=	Vector2.Lerp( _PivotRotateAndScale._Scale, Vector2.one, deltaTime * mTest );
        }
    }
    /// <summary>
    /// Moves the base rect by the negative scroll offset; PointOnThis tests against this rect.
    /// </summary>
    public override Rect GetGlobalRect()
    {
        Rect rt = base.GetGlobalRect();
        rt.x -= _ScrollOffset.x;
        rt.y -= _ScrollOffset.y;
        return rt;
    }
    public override bool PointOnThis(Vector2 point)
    {
        point = GetPosTransform().GetVector2(point);
        Rect rt = this.GetGlobalRect();
        if( rt.Contains( point ) )
        {
            if(_AlphaHitTest != null)
            {
                // Texture rows count up from the bottom, so the mask is read at (x, height − y).
                // Example: rect at (100, 50), point (110, 60) and mask height 32 read pixel (10,
                // 22).
                int x = (int)(point.x - rt.x);
                int y = (int)(point.y - rt.y);
                if( _AlphaHitTest.GetPixel( x, _AlphaHitTest.height - y ).a > 0 )
                {
                    return true;
                }
                return false;
            }
            return true;
        }
        return false;
    }
    public override void Init()
    {
        if (_AutoFitSize)
		{
			if( mNormalTexture != null )
			{
				SetWidth( (float)mNormalTexture.width );
				SetHeight( (float)mNormalTexture.height );
			}
		}
    }
    protected override void Draw( UiRenderState renderState )
	{
        // Drags and Ignore events also pass, so the pressed look is re-checked while dragging.
        if (Event.current.type != EventType.Repaint && Event.current.type != EventType.MouseDown && Event.current.type != EventType.MouseUp && Event.current.type != EventType.MouseDrag && Event.current.type != EventType.Ignore)
        {
            return;
        }
		
		// Starts from the scale-animation rect; auto-fit then replaces only the width and height
		// and keeps that rect's top-left corner.
		Rect	rt	=	GetDrawUnityRect();
        if (_AutoFitSize)
		{
			if( mNormalTexture != null )
			{
				rt.width	=	(float)mNormalTexture.width;
				rt.height	=	(float)mNormalTexture.height;
			}
		}
        Texture2D tex = mNormalTexture;
        // Focus alone selects the hover texture, before any mouse check.
        if (renderState.IsFocus() && mHoverTexture)
        {
            tex = mHoverTexture;
        }
        _State = EState.Normal;
        if (IsEnable())
        {
            if (!renderState.mRenderBackModal)
            {
                Vector2 mousePos = UiManager.ScreenToGUIPoint(InputManager.GetMousePosition());
                if (PointOnThis(mousePos))
                {
                    // A left press inside takes capture, marks the event used, sets focus to null
                    // and sends OnButtonDown.
                    if (Event.current.type == EventType.MouseDown && Event.current.button == 0)
                    {
                        UiManager.Instance().SetCaptureCtrl(this);
                        Event.current.Use();
                        UiManager.Instance().SetCtrlFocus(null);
                        NotifyOnLeftButtonDown();
                    }
                    if (Event.current.type == EventType.Repaint || Event.current.type == EventType.MouseDrag)
                    {
                        // Input.GetMouseButton reads the live button state, so the pressed look
                        // lasts only while the left button is down, this button owns capture and
                        // the pointer stays inside.
                        if (Input.GetMouseButton(0) && UiManager.Instance().GetCaptureCtrl() == this)
                        {
                            if (mPressedTexture)
                            {
                                _State = EState.Press;
                                tex = mPressedTexture;
                            }
                        }
                        else if (_State == EState.Hover)
                        {
                            if (mHoverTexture)
                            {
                                tex = mHoverTexture;
                            }
                        }
                    }
                    // A release counts only inside and with capture: capture is released,
                    // OnButtonUp goes out before OnButtonClick, and the event is marked used.
                    if (Event.current.type == EventType.MouseUp && Event.current.button == 0 && UiManager.Instance().GetCaptureCtrl() == this)
                    {
                        UiManager.Instance().ReleaseCaptureCtrl();
                        NotifyOnLeftButtonUp();
                        NotifyOnLeftButtonClick();
                        Event.current.Use();
                    }
                }
            }
        }
        else
        {
            // A disabled button without a disable texture draws nothing, since null textures are
            // skipped below.
            tex = mDisableTexture;
        }
		
		// Painting happens only on Repaint; other events reaching here only update state and send
		// messages.
		if( null != tex && Event.current.type == EventType.Repaint )
		{
			// Main buttons always use the reflection draw and pass the nine-slice settings along
			// whatever mUseNineSlicing says.
			if( mIsMainButton )	//使用反射光效果的纹理
			{
				if( _useShowRect )
					UiDraw.DrawReflectionTexture( _showRect, tex, mNineSlicing, mMainTextureReflectSpeed );
				else
					UiDraw.DrawReflectionTexture( rt, tex, mNineSlicing, mMainTextureReflectSpeed );
			}
			else
			{
				if( mNineSlicing.mUseNineSlicing  )
				{
					if( _useShowRect )
						UiDraw.DrawNineSlicingTexture( _showRect, tex, mNineSlicing );
					else
						UiDraw.DrawNineSlicingTexture( rt, tex, mNineSlicing );
				}
				else
				{
					if( _useShowRect )
						GUI.DrawTexture(_showRect, tex, ScaleMode.StretchToFill, true);
					else
						GUI.DrawTexture(rt, tex, ScaleMode.StretchToFill, true);
				}
			}
		}
	}
	
	public override	void	PlayScaleAnim()
	{
		mScaleAnim.mPlayAnim	=	true;
	}
	
	public override	void	StopScaleAnim()
	{
		mScaleAnim.mPlayAnim	=	false;
	}
	
	protected virtual	Rect	GetDrawUnityRect()
	{
		Rect	ret	=	GetRect();
		if( IsEnable() && mScaleAnim.mPlayAnim && ret.width > 0 )
		{
			// The height grows by the same factor as the width. Example: for 100x50 with
			// mDelScale 1.2, the width grows by 10 on each side, and the y term is (1.2*50 -
			// 50) / 2 = 5.
			ret.xMin	-= ( mScaleAnim.mDelScale * ret.width - ret.width ) / 2;
			ret.yMin	-= ( mScaleAnim.mDelScale * ret.height - ret.height ) / 2;
			ret.xMax	+= ( mScaleAnim.mDelScale * ret.width - ret.width ) / 2;
			ret.yMax	+= ( mScaleAnim.mDelScale * ret.height - ret.height ) / 2;
		}
		return ret;
	}
	
    protected virtual void NotifyOnLeftButtonClick()
    {
        try
        {
            // The sound plays first; if it throws, the catch logs the exception and OnButtonClick
            // is not sent.
            SoundManager.Instance().PlayGuiSound(mSoundType);
            GetMsg().OnButtonClick(this, 0);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }
    protected virtual void NotifyOnLeftButtonDown()
    {
        try
        {
            GetMsg().OnButtonDown(this, 0);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }
    protected virtual void NotifyOnLeftButtonUp()
    {
        try
        {
            GetMsg().OnButtonUp(this, 0);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    public override void OnMouseEnter()
    {
        this._State = EState.Hover;
    }
    public override void OnMouseLeave()
    {
        this._State = EState.Normal;
    }
    /// <summary>
    /// Claims every mouse-down without changing state.
    /// </summary>
    public override bool OnMouseButtonDown(EUM_MouseButton button, Vector2 mousePos)
    {
        return true;
    }

    /// <summary>
    /// For the left button, a release inside while in Press sends a click and returns to Hover, and
    /// a release outside resets to Normal; capture is released and OnButtonUp follows either way.
    /// Here the click goes out before OnButtonUp, the reverse of Draw's order. Other buttons are
    /// reported handled with no change.
    /// </summary>
    public override bool OnMouseButtonUp(EUM_MouseButton button, Vector2 mousePos)
    {
        if (button == EUM_MouseButton.Left)
        {
            if (this.PointOnThis(mousePos))
            {
                if (this._State == EState.Press)
                {
                    this._State = EState.Hover;
                    this.NotifyOnLeftButtonClick();
                }
            }
            else
            {
                this._State = EState.Normal;
            }
            UiManager.Instance().ReleaseCaptureCtrl();
            this.NotifyOnLeftButtonUp();
        }
        return true;
    }

}
#endregion
