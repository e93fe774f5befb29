/*
 * Draws a single line of text as a button with three looks (normal, hover, pressed), each with its
 * own font style and its own font texture. Init builds the three UnityFontTexture objects from the
 * current text and styles. Later setter calls push changes into whichever textures exist,
 * OnSizeChanged refreshes their pixel limits, and OnBeforeDestroy destroys them. On each repaint,
 * Draw picks the style and texture for mCurState, updates the texture if it is dirty, and draws it
 * into a rect. That rect may be enlarged for a larger style and moved or grown by the element's
 * per-state transform. State changes go through SetState, which also copies the new state onto
 * every linked sibling button other than itself.
 */
using System;
using UnityEngine;

[Serializable]
public class XMObject_TextBtn : XMObject
{
	// The look the button draws with.
	public enum EState
	{
		Normal = 0,
		Hover,
		Pressed
	}

	/// <summary>
	/// Textures stay null until Init, so setters called before Init only store their values and
	/// CreateTexture picks them up later.
	/// </summary>
	public XMObject_TextBtn() : base()
	{
		this.SetObjType(XMObject.EType.TextBtn);
		
		this.mText = string.Empty;
		
		this.mDrawTextStyle_Nonrmal = null;
		this.mDrawTextStyle_Hover = null;
		this.mDrawTextStyle_Press = null;
		
		this.mCurState = EState.Normal;	
		this.mBrothers = null;
		this.mIsStateHover = false;
		this.mIsStatePress = false;
		
		this.mTexture_Normal = null;
		this.mTexture_Hover = null;
		this.mTexture_Press = null;
	}
	
	//文本
	public virtual void SetText(string text)	
	{ 
		// UpdateTexture copies the new text into every texture that already exists; before Init
		// there are none, so only mText changes.
		mText = text;		
		this.UpdateTexture();     
    }
	public virtual string GetText() { return mText; }
    [SerializeField]
    protected string mText;
    
    public virtual void SetDrawTextStyle_Normal(UIDrawTexFontStyle textStyle) 
    {
    	mDrawTextStyle_Nonrmal = textStyle;    	
    	this.UpdateTexture();    	
    }
    
	public virtual void SetDrawTextStyle_Hover(UIDrawTexFontStyle textStyle)
    {
    	mDrawTextStyle_Hover = textStyle;
    	
    	this.UpdateTexture();    	
    }

	public virtual void SetDrawTextStyle_Press(UIDrawTexFontStyle textStyle)
    {
    	mDrawTextStyle_Press = textStyle;
    	
    	this.UpdateTexture();
    }
    
    [SerializeField] 
    protected UIDrawTexFontStyle mDrawTextStyle_Nonrmal;
    [SerializeField]
    protected UIDrawTexFontStyle mDrawTextStyle_Hover;
    [SerializeField]
    protected UIDrawTexFontStyle mDrawTextStyle_Press;    
    
    //按钮状态
    public virtual void SetBrothers(XMObject_TextBtn[] brothers) 
    {
    	// Only the array reference is kept, so later changes to the array's entries are seen by
    	// SetState.
    	mBrothers = brothers; 
    }
    
    protected virtual UIDrawTexFontStyle GetDrawTextStyle()
    {
        // Any state outside the three named values falls back to the normal style.
        return mCurState == EState.Normal ? mDrawTextStyle_Nonrmal :
        	mCurState == EState.Hover ? mDrawTextStyle_Hover :
        	mCurState == EState.Pressed ? mDrawTextStyle_Press : mDrawTextStyle_Nonrmal;
    }
    
    protected virtual Rect GetDrawTextUnityRect()
    {    	    	
        Rect rect = this.GetRect();
        
        // Normal uses GetRect unchanged; Hover and Pressed first widen for the text size, then
        // apply the element's mod style. If the element is not an XMElement_TextBtn, the rect
        // stays unchanged.
        if (mCurState == EState.Normal) return rect;
        else
    	{
    		XMElement_TextBtn elementBtn = this.GetElement() as XMElement_TextBtn;
    		if (elementBtn != null)
    		{
    			if (mCurState == EState.Hover)    				
    			{
    				rect = _ExtendsDrawRect(rect, mDrawTextStyle_Nonrmal, mDrawTextStyle_Hover);
    				return _GetStateDrawRect(rect, elementBtn.GetTextBtnModStyle_Hover());
    			}
    			else if (mCurState == EState.Pressed) 
    			{
    				rect = _ExtendsDrawRect(rect, mDrawTextStyle_Nonrmal, mDrawTextStyle_Press);
    				return _GetStateDrawRect(rect, elementBtn.GetTextBtnModStyle_Press());
    			}    			
    		}	
    	}   
    	     	
    	return rect; 
    }
    private Rect _ExtendsDrawRect(Rect rect, UIDrawTexFontStyle normalStyle, UIDrawTexFontStyle modifyStyle)
    {
    	// Only grows the rect and never shrinks it. For example, a 100x20 rect whose text measures
    	// 120x18 in the modified style becomes 120x20.
    	if (string.IsNullOrEmpty(this.GetText()) || normalStyle == null || modifyStyle == null) 
			return rect;    			
		
		if (normalStyle.IsNeedExtendDrawRect(modifyStyle))
		{
			Vector2 size = UIXMLabel.CalcTextSize(this.GetText(), modifyStyle);
			
			if (size.x > rect.width) rect.width = size.x;
			if (size.y > rect.height) rect.height = size.y;
		}
		
		return rect;
    }
    private Rect _GetStateDrawRect(Rect rect, XMTextBtnModStyle modStyle)
    {
    	// A null mod style or a null transform leaves the rect as it is, and so does any transform
    	// type other than Move or Scale.
    	if (modStyle == null) return rect;
		if (modStyle.mXMSBeTransform == null) return rect;
			
		if (modStyle.mXMSBeTransform.GetTrfmType() == XMSBeTransform.EType.Move)
		{
			// Move shifts the origin and keeps the size. With deltas 2 and 1, rect (10,10,100,20)
			// becomes (12,11,100,20).
			rect.x += modStyle.mXMSBeTransform.GetHorizontalDelta();
			rect.y += modStyle.mXMSBeTransform.GetVerticalDelta();						
		}
		else if (modStyle.mXMSBeTransform.GetTrfmType() == XMSBeTransform.EType.Scale)
		{
			// Scale pushes out every edge, so width grows by twice the horizontal delta. With
			// deltas 2 and 1, rect (10,10,100,20) becomes (8,9,104,22).
			rect.xMin -= modStyle.mXMSBeTransform.GetHorizontalDelta();
			rect.yMin -= modStyle.mXMSBeTransform.GetVerticalDelta();
			rect.xMax += modStyle.mXMSBeTransform.GetHorizontalDelta();
			rect.yMax += modStyle.mXMSBeTransform.GetVerticalDelta();						
		}
									 
		return rect;
    }
    
    protected virtual void UpdateButtonState()
    {
	    // Pressed needs both flags set; any other mix, including hover alone, gives Normal.
	    if (mIsStateHover && mIsStatePress)        
	        SetState(EState.Pressed);
	    else
	        SetState(EState.Normal);
    }
    protected virtual void SetState(EState state)
    {       
        // Siblings are set through Atom_SetState rather than SetState, so a change does not bounce
        // back and forth between buttons that list each other.
        Atom_SetState(state);
        
        if (mBrothers != null)
        {
            XMObject_TextBtn brother = null;
            for (int i = 0; i < mBrothers.Length; i++)
            {
                brother = mBrothers[i];
                // Null entries are skipped, and so is this button, whose state was already set
                // above.
                if (brother == null || brother == this) continue;

                brother.Atom_SetState(state);
            }
        }
    }
    protected virtual void Atom_SetState(EState state) { this.mCurState = state; }

	//字体
	string GetFontName(UIDrawTexFontStyle style)
	{
		// A null style gives an empty font name, size 0 and FontStyle.Normal, so the texture setup
		// never dereferences null.
		return style == null ? string.Empty : style.GetFontName();
	}
	int GetFontSize(UIDrawTexFontStyle style)
	{
		return style == null ? 0 : style.GetFontSize();
	}
	FontStyle GetFontStyle(UIDrawTexFontStyle style)
	{
		return style == null ? FontStyle.Normal : style.GetFontStyle();
	}
	bool IsBold(UIDrawTexFontStyle style)
	{
	    // BoldAndItalic counts as bold here and as italic below.
	    return 
	    	((GetFontStyle(style) == FontStyle.Bold || GetFontStyle(style) == FontStyle.BoldAndItalic)
	    	? true : false);
	}
	bool IsItalic(UIDrawTexFontStyle style)
	{
	    return 
	    	((GetFontStyle(style) == FontStyle.Italic || GetFontStyle(style) == FontStyle.BoldAndItalic)
	    	? true : false);
	}
    
    //----字体贴图---- 
    protected virtual UnityFontTexture GetDrawFontTexture()
    {	    	    	
        // Chosen by the same rule as GetDrawTextStyle, so the style and texture always match the
        // same state.
        return mCurState == EState.Normal ? mTexture_Normal :
        		mCurState == EState.Hover ? mTexture_Hover :
        		mCurState == EState.Pressed ? mTexture_Press : mTexture_Normal;
    }
    
	/// <summary>
	/// Each slot is set to null after Destroy. After that, UpdateTexture and OnSizeChanged skip it
	/// and Draw finds no texture and returns.
	/// </summary>
	private void DeleteTexutre() 
	{
		if (mTexture_Normal != null)	mTexture_Normal.Destroy();
		mTexture_Normal = null;
		
		if (mTexture_Hover != null)	mTexture_Hover.Destroy();
		mTexture_Hover = null;
		
		if (mTexture_Press != null)	mTexture_Press.Destroy();
		mTexture_Press = null;
	}

	private void CreateTexture()
    {	
		 // Fills only empty slots, so calling it again keeps existing textures. Size limits are
		 // the element's size truncated to int, so a width of 99.7 gives 99.
		 if (mTexture_Normal == null)
		{
		    mTexture_Normal = new UnityFontTexture();
		    mTexture_Normal.Text = mText;
		    mTexture_Normal.FontName = this.GetFontName(mDrawTextStyle_Nonrmal);
		    mTexture_Normal.FontSize = this.GetFontSize(mDrawTextStyle_Nonrmal);
		    mTexture_Normal.IsBold = this.IsBold(mDrawTextStyle_Nonrmal);
            mTexture_Normal.IsItalic = this.IsItalic(mDrawTextStyle_Nonrmal);
            mTexture_Normal.MaxWidthPixels = (int)this.GetWidth();
            mTexture_Normal.MaxHeightPixels = (int)this.GetHeight();
            mTexture_Normal.IsSingleline = true;
		}	
		
		if (mTexture_Hover == null)
		{
		    mTexture_Hover = new UnityFontTexture();
		    mTexture_Hover.Text = mText;
		    mTexture_Hover.FontName = this.GetFontName(mDrawTextStyle_Hover);
		    mTexture_Hover.FontSize = this.GetFontSize(mDrawTextStyle_Hover);
		    mTexture_Hover.IsBold = this.IsBold(mDrawTextStyle_Hover);
            mTexture_Hover.IsItalic = this.IsItalic(mDrawTextStyle_Hover);
            mTexture_Hover.MaxWidthPixels = (int)this.GetWidth();
            mTexture_Hover.MaxHeightPixels = (int)this.GetHeight();
            mTexture_Hover.IsSingleline = true;
		}
		
		if (mTexture_Press == null)
		{
		    mTexture_Press = new UnityFontTexture();
		    mTexture_Press.Text = mText;
		        mTexture_Press.FontName = this.GetFontName(mDrawTextStyle_Press);
		    mTexture_Press.FontSize = this.GetFontSize(mDrawTextStyle_Press);
		    mTexture_Press.IsBold = this.IsBold(mDrawTextStyle_Press);
            mTexture_Press.IsItalic = this.IsItalic(mDrawTextStyle_Press);
            mTexture_Press.MaxWidthPixels = (int)this.GetWidth();
            mTexture_Press.MaxHeightPixels = (int)this.GetHeight();
            mTexture_Press.IsSingleline = true;
		}			
    }
    
    private void UpdateTexture()
    {
    	// Refreshes text and font but not the pixel limits; OnSizeChanged keeps those in step.
    	if (mTexture_Normal != null)
    	{
            mTexture_Normal.Text = mText;
            mTexture_Normal.FontName = this.GetFontName(mDrawTextStyle_Nonrmal);
		    mTexture_Normal.FontSize = this.GetFontSize(mDrawTextStyle_Nonrmal);
		    mTexture_Normal.IsBold = this.IsBold(mDrawTextStyle_Nonrmal);
            mTexture_Normal.IsItalic = this.IsItalic(mDrawTextStyle_Nonrmal);
            mTexture_Normal.IsSingleline = true;
    	}
    	
    	if (mTexture_Hover != null)
    	{
            mTexture_Hover.Text = mText;
            mTexture_Hover.FontName = this.GetFontName(mDrawTextStyle_Hover);
		    mTexture_Hover.FontSize = this.GetFontSize(mDrawTextStyle_Hover);
		    mTexture_Hover.IsBold = this.IsBold(mDrawTextStyle_Hover);
            mTexture_Hover.IsItalic = this.IsItalic(mDrawTextStyle_Hover);
            mTexture_Hover.IsSingleline = true;    		
    	}
    	
    	if (mTexture_Press != null)
    	{
            mTexture_Press.Text = mText;
            mTexture_Press.FontName = this.GetFontName(mDrawTextStyle_Press);
		    mTexture_Press.FontSize = this.GetFontSize(mDrawTextStyle_Press);
		    mTexture_Press.IsBold = this.IsBold(mDrawTextStyle_Press);
            mTexture_Press.IsItalic = this.IsItalic(mDrawTextStyle_Press);
            mTexture_Press.IsSingleline = true;    		
    	}
    }
    
    private void TickTexture(UnityFontTexture tex)
    {	
    	// Skips the update when there is no text or the element is not really visible, so hidden
    	// buttons do no texture work.
    	if (string.IsNullOrEmpty(mText)) return;
    	if (!this.IsRealVisible()) return;
    	
		if (tex != null && tex.IsDirty) 
		{
			// Update runs only on a dirty texture. If it fails, the error is logged and Draw still
			// draws whatever the texture holds.
			if (!tex.Update()) DebugLog.Error(GetType(), "can not update texture!");	
		}    	    	    
    }
    
    //Text_Btn 内在事件
    protected virtual void RaiseButtonClick(int fingerIndex)
    {
        // With no host set, the click is dropped.
        if (mHost != null) 
        	mHost.XMObjectHost_OnTextBtnClick(this, fingerIndex);
    }
    
	/// <summary>
	/// Runtime-only fields: state and textures are not serialized and are rebuilt by Init.
	/// </summary>
	[NonSerialized] protected EState mCurState;
    [NonSerialized] protected XMObject_TextBtn[] mBrothers;
    [NonSerialized] protected bool mIsStateHover;
    [NonSerialized] protected bool mIsStatePress;
    
    //贴图    
    [NonSerialized] protected UnityFontTexture mTexture_Normal;
    [NonSerialized] protected UnityFontTexture mTexture_Hover;
    [NonSerialized] protected UnityFontTexture mTexture_Press;
           
    
    public override void Init() 
    {
   		// Base setup runs first so that GetWidth and GetHeight hold their values when
   		// CreateTexture reads them.
   		base.Init();

    	//贴图
    	this.CreateTexture();  
    }

    protected override void Draw(UiRenderState renderState)
    {
        EventType evnt = renderState.GetCurEvent();
    	// Only the Repaint event draws; layout and input events pass through without work.
    	if (evnt != EventType.Repaint) return;
    	
        if (string.IsNullOrEmpty(mText)) return;

        //选择样式
        UIDrawTexFontStyle style = this.GetDrawTextStyle();
        // Without a style or a texture for the current state nothing is drawn, which is the case
        // before Init.
        if (style == null) return;
        
        UnityFontTexture fntTex = this.GetDrawFontTexture();
        if (fntTex == null) return;
        	
        //字体贴图tick
        this.TickTexture(fntTex);
        
        //绘制字体
        	        
        UIDraw.DrawTexFont(this.GetDrawTextUnityRect(), fntTex, style);
    }
    
    public override void OnBeforeDestroy() 
	{
 		// Base teardown runs first, then the three textures are released.
 		base.OnBeforeDestroy();
 
        this.DeleteTexutre();
	}
    public override void OnProcessResume() { }

    protected override void OnSizeChanged()
    {
        // Each existing texture gets the new element size as its pixel limit, truncated to int as
        // in CreateTexture.
        if (mTexture_Normal != null)
        {
            mTexture_Normal.MaxWidthPixels = (int)this.GetWidth();
            mTexture_Normal.MaxHeightPixels = (int)this.GetHeight();
        }

        if (mTexture_Hover != null)
        {
            mTexture_Hover.MaxWidthPixels = (int)this.GetWidth();
            mTexture_Hover.MaxHeightPixels = (int)this.GetHeight();
        }

        if (mTexture_Press != null)
        {
            mTexture_Press.MaxWidthPixels = (int)this.GetWidth();
            mTexture_Press.MaxHeightPixels = (int)this.GetHeight();
        }
    }
}
