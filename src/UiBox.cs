/*
 * Draws one texture as a UI control and turns a left press on it into an OnBoxPress message.
 * NineSlicing holds border sizes and a switch that selects bordered drawing, and each UiBox owns
 * one. Tick advances a reflection light value that Draw passes to UiDraw when mUseMainBox is set,
 * so Tick must run before Draw for the light to move. Draw refreshes the alpha-blend flag, picks
 * nine-slice, reflection or plain drawing, and then checks the mouse.
 */
using System;
using UnityEngine;

#region UiBox

/// <summary>
/// Border sizes for the four sides, used only when mUseNineSlicing is set; a new instance has all
/// sizes at zero and the switch off.
/// </summary>
[Serializable]
public class NineSlicing
{
	public	bool		mUseNineSlicing;
	public	int			mLeft;
	public	int			mTop;
	public	int			mRight;
	public	int			mBot;
	
	public NineSlicing()
	{
	}
	
	/// <summary>
	/// Copies every field so the new instance can change without affecting the source; a null other
	/// throws.
	/// </summary>
	public NineSlicing( NineSlicing other )
	{
		mUseNineSlicing	=	other.mUseNineSlicing;
		mLeft			=	other.mLeft;
		mTop			=	other.mTop;
		mRight			=	other.mRight;
		mBot			=	other.mBot;
	}
	
	public virtual bool		IsUseNineSlicing()
	{
		return mUseNineSlicing;
	}
	
	/// <summary>
	/// The fields are passed to RectOffset in the order mLeft, mRight, mTop, mBot.
	/// </summary>
	public virtual RectOffset	GetBroder()
	{
		return new RectOffset( mLeft, mRight, mTop, mBot );
	}
}

[Serializable]
public class UiBox : UiControl 
{
	[SerializeField]
	public	Texture2D			_texture;
	[SerializeField]
	public	bool				_AutoSize;
    [SerializeField]
    public TexDrawType          _drawType;
    [SerializeField]
    public ForceAlphaBlend      _alphablendSetting;
    [SerializeField]
    public Vector2              _drawOffset;
	public	NineSlicing			mNineSlicing;
	/// <summary>
	/// When set, Tick advances the light and Draw uses UiDraw.DrawReflectionTexture in every branch
	/// in place of the other draw calls.
	/// </summary>
	public	bool				mUseMainBox;
	
	/// <summary>
	/// Cached result of UpdateAlphaBlendState, passed as the alphaBlend argument of
	/// GUI.DrawTexture.
	/// </summary>
	bool						_alphablendState;
	
	/// <summary>
	/// 主按钮的参数
	/// </summary>
	private		float	mMainTextureReflectSpeed;   //反射光的速度 
	private		float	mReflectionTimePass;///纹理反光,光动过去的时间
    public UiBox()
    {
        _drawType = TexDrawType.Normal;
        _alphablendSetting = new ForceAlphaBlend();
        _drawOffset = Vector2.zero;
        this.SetPenetrateMouse(true);
        this.SetCaptureMouse(false);
		mNineSlicing	=	new NineSlicing();
    }
    /// <summary>
    /// The three defaults are overwritten by other's values; the nine-slice borders and alpha-blend
    /// setting are built as new objects rather than shared with other.
    /// </summary>
    public UiBox(UiBox other):base(other)
    {
        _drawType = TexDrawType.Normal;
        _alphablendSetting = new ForceAlphaBlend();
        _drawOffset = Vector2.zero;
        _texture = other._texture;
		_AutoSize = other._AutoSize;
		_Alpha = other._Alpha;
        _drawType = other._drawType;
        _drawOffset = other._drawOffset;
        _alphablendSetting = new ForceAlphaBlend(other._alphablendSetting);
		mNineSlicing = new NineSlicing(other.mNineSlicing);
		mUseMainBox = other.mUseMainBox;
		_alphablendState = other._alphablendState;
    }
	
	// 设置图片
	public virtual void SetTexture(Texture2D tex)
	{
		_texture = tex;
		// A null texture, or auto-size being off, leaves the current width and height unchanged.
		if( _texture != null && _AutoSize )
		{
			SetWidth( (float)_texture.width );
			SetHeight( (float)_texture.height );
		}
	}
	
	public virtual float GetAlpha()
	{
		return _Alpha;
	}
	
	public override void SetAlpha( float alpha )
	{
		_Alpha = alpha;
	}
	
	public virtual Texture2D GetTexture()
	{
		return _texture;
	}

    public virtual bool GetAlphablendState()
    {
        // Recomputed here so the answer follows the current texture and force setting even before
        // the next Draw.
        UpdateAlphaBlendState();
        return _alphablendState;
    }
	
    public virtual TexDrawType GetDrawType()
    {
        return _drawType;
    }
    public override void Init()
    {
        if (_AutoSize)
		{
			if( _texture != null )
			{
				SetWidth( (float)_texture.width );
				SetHeight( (float)_texture.height );
			}
		}
    }
    public override void Tick(float deltaTime)
    {
        if (mUseMainBox)
        {
            mReflectionTimePass += deltaTime;
            // % and * have equal precedence and run left to right, so x is (t mod π)·3. The value
            // equals sin(x) only where cos(x) is positive, and negatives become 0, so it is
            // positive for x in (0, π/2) and (2π, 5π/2). Example: t = 0.2 gives x = 0.6, sin ≈
            // 0.56 and cos ≈ 0.83, so the value is about 0.56; t = 0.6 gives x = 1.8, where cos <
            // 0, so it is 0.
            float x = mReflectionTimePass % Mathf.PI * 3;
            float f1, f2;

            f1 = Mathf.Sin(x); f2 = Mathf.Cos(x);
            f2 = (f2 < 0) ? 0 : f2;
            f2 = f2 != 0 ? Mathf.Sign(f2) : 0;
            mMainTextureReflectSpeed = f1 * f2;
            if (mMainTextureReflectSpeed < 0)
                mMainTextureReflectSpeed = 0;

            // Resetting after π keeps the two light pulses repeating every π of accumulated
            // deltaTime.
            if (mReflectionTimePass > Mathf.PI)
                mReflectionTimePass = 0;
        }

    }
    
	protected override void Draw( UiRenderState renderState )
	{
        // Only repaint and mouse-button events continue; other events skip both drawing and the
        // click check.
        if (Event.current.type != EventType.Repaint && Event.current.type != EventType.MouseDown && Event.current.type != EventType.MouseUp)
        {
            return;
        }
        // Unity's object truth test also treats a destroyed texture as missing.
        if (!_texture)
        {
            return;
        }

        UpdateAlphaBlendState();
        Rect rect = GetRect();
        if (mNineSlicing.mUseNineSlicing)
        {
        	if( mUseMainBox )
        		UiDraw.DrawReflectionTexture( rect, _texture, mNineSlicing, mMainTextureReflectSpeed );
        	else
				UiDraw.DrawNineSlicingTexture( rect, _texture, mNineSlicing );
        }
        else
        {
            if (_drawType == TexDrawType.Normal)
            {
                // On an exact size match the texture fills the rect. Any other size draws it at
                // its own pixel size, shifted by _drawOffset, inside a group on the rect, so it is
                // clipped there rather than stretched.
                if ((rect.width == _texture.width) && (rect.height == _texture.height))
                {
                	if( mUseMainBox )
        				UiDraw.DrawReflectionTexture( rect, _texture, mNineSlicing, mMainTextureReflectSpeed );
                	else
                    	GUI.DrawTexture(rect, _texture, ScaleMode.StretchToFill, _alphablendState);
                }
                else
                {
                    GUI.BeginGroup(rect);
                    {
 						if( mUseMainBox )
        					UiDraw.DrawReflectionTexture( new Rect( _drawOffset.x, _drawOffset.y, _texture.width, _texture.height ), _texture, mNineSlicing, mMainTextureReflectSpeed );
                		else
                        	GUI.DrawTexture(new Rect(_drawOffset.x, _drawOffset.y, _texture.width, _texture.height), _texture, ScaleMode.StretchToFill, _alphablendState);
                    }
                    GUI.EndGroup();
                }
            }
            else
            {
            	if( mUseMainBox )
        					UiDraw.DrawReflectionTexture( rect, _texture, mNineSlicing, mMainTextureReflectSpeed );
                else
                	GUI.DrawTexture(rect, _texture, ScaleMode.StretchToFill, _alphablendState);
            }
        }
        if (IsEnable())
        {
            if (!renderState.mRenderBackModal)
            {
                Vector2 mousePos = UiManager.ScreenToGUIPoint(InputManager.GetMousePosition());
                if (PointOnThis(mousePos))
                {
                    // A left press inside takes mouse capture, marks the event used so later IMGUI
                    // code sees EventType.Used, sets focus to null and then sends OnBoxPress.
                    if (Event.current.type == EventType.MouseDown && Event.current.button == 0)
                    {
                        UiManager.Instance().SetCaptureCtrl(this);
                        Event.current.Use();
                        UiManager.Instance().SetCtrlFocus(null);
                        NotifyOnLeftButtonDown();
                    }
                }
            }
        }
	}
    /// <summary>
    /// A forced setting wins; otherwise blending follows what GuiCtrl.HasAlpha reports for the
    /// texture.
    /// </summary>
    private void UpdateAlphaBlendState()
    {
        if (_alphablendSetting._isForce)
        {
            _alphablendState = _alphablendSetting._alphablend;
        }
        else if (GuiCtrl.HasAlpha(_texture))
        {
            _alphablendState = true;
        }
        else
        {
            _alphablendState = false;
        }
    }

    protected virtual void NotifyOnLeftButtonDown()
    {
        // Handler exceptions are logged and not rethrown, so a failing handler does not end the
        // GUI pass.
        try
        {
            GetMsg().OnBoxPress(this, 0);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
}

#endregion
