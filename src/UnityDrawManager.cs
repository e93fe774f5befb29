/*
 * Immediate-mode 2D drawing helpers built around a 1200×720 reference layout. UnityDrawManager
 * keeps a scale matrix from that layout to the current screen, which it can load as GL.modelview
 * or undo for a single point. UnityQuad maps a destination rectangle into 0..1 orthographic
 * coordinates, flipping y so that rectangles given top-down draw upright, and emits one GL quad.
 * The quad is either textured through UnityTexture or filled with per-corner colors using a shared
 * generated material. ColorRect holds the four corner colors, and UnityQuadResolution says how an
 * unscaled quad follows the screen edges.
 */
using UnityEngine;
using System;

[Serializable]
public class DrawPoint
{
    public Vector2 mPointLT;
    public Vector2 mPointRB;
    public DrawPoint(Vector2 pointLT,Vector2 pointRB)
    {
        mPointLT = pointLT;
        mPointRB = pointRB;
    }
}

[Serializable]
public class UnityDrawManager : Singleton<UnityDrawManager>
{	
	int mScreenWidth;
	int mScreenHeight;
	
	/// <summary>
	/// Diagonal scale of (width/1200, height/720, 1); on a 1920×1080 screen that is 1.6 and 1.5.
	/// mScreenWidth and mScreenHeight record the size it was built for.
	/// </summary>
	Matrix4x4 mScaleMat;

    /// <summary>
    /// Until this or SetupScaleMatrix has built the matrix, mScaleMat is the default all-zero
    /// Matrix4x4, which SetupScaleVector2 guards against.
    /// </summary>
    public virtual void UnityDraw2DManager()
    {
        MakeScaleMatrix();
    }

    /// <summary>
    /// At exactly 1200×720 nothing is loaded and false is returned, so callers draw unscaled.
    /// Otherwise the matrix is rebuilt only when the screen size has changed since the last build,
    /// then loaded, and true is returned.
    /// </summary>
    public virtual bool SetupScaleMatrix()
    {
        if (Screen.width != 1200f || Screen.height != 720f)
        {
            if (Screen.width != mScreenWidth || Screen.height != mScreenHeight)
                MakeScaleMatrix();

            GL.modelview = mScaleMat;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Maps a screen point back into the reference layout using the last built matrix, without
    /// rebuilding it. At 1920×1080, (960,540) becomes (600,360). A zero diagonal entry leaves that
    /// coordinate unchanged.
    /// </summary>
    public virtual Vector2 SetupScaleVector2(Vector2 point)
    {
        if (mScaleMat[0, 0] != 0)
            point.x = point.x / mScaleMat[0, 0];

        if (mScaleMat[1, 1] != 0)
            point.y = point.y / mScaleMat[1, 1];

        return point;
    }
	
	void MakeScaleMatrix()
	{
		mScreenWidth = Screen.width;
		mScreenHeight = Screen.height;
		
		mScaleMat = Matrix4x4.Scale(new Vector3(mScreenWidth / 1200f, mScreenHeight / 720f ,1));
	}
}

[Serializable]
public class ColorRect
{
    public Color topLeft;
	public Color topRight;
    public Color bottomLeft;
    public Color bottomRight;

    /// <summary>
    /// Color is a struct, so each corner holds its own copy, and SetVertexAlpha can edit the
    /// corners independently.
    /// </summary>
    public ColorRect(Color color)
	{
		topLeft = color;
		topRight = color;
		bottomLeft = color;
		bottomRight = color;
	}
}

[Serializable]
public class UnityQuadResolution
{
    public UnityQuadAlign_Horizontal _AlignHorizontal;
    public UnityQuadAlign_Vertical _AlignVertical;
    public UnityQuadSize_Horizontal _SizeHorizontal;
    public UnityQuadSize_Vertical _SizeVertical;

    public UnityQuadResolution()
	{
		_AlignHorizontal = UnityQuadAlign_Horizontal.Left;
		_AlignVertical = UnityQuadAlign_Vertical.Top;
		_SizeHorizontal = UnityQuadSize_Horizontal.None;
		_SizeVertical = UnityQuadSize_Vertical.None;
	}
	
	public UnityQuadResolution(UnityQuadResolution other)
    {
		_AlignHorizontal = other._AlignHorizontal;
		_AlignVertical = other._AlignVertical;
		_SizeHorizontal = other._SizeHorizontal;
		_SizeVertical = other._SizeVertical;
	}
}

[Serializable]
public class UnityQuad
{
    Rect mDestRect;
    /// <summary>
    /// Given in UV units: DoRender passes its edges straight to TexCoord2, with v flipped the same
    /// way as y.
    /// </summary>
    Rect mTextureRect;
	ColorRect mColorRect;
	UnityTexture mUnityTexture;
	bool mScaleWithResolution;
    UnityQuadResolution mResolutionSetting;
	
	[NonSerialized]
	static Material mColorMaterial = null;

    public UnityQuad(Rect destRect,Rect textureRect,UnityTexture texture,bool scaleWithResolution)
    {
        mDestRect = destRect;
        mTextureRect = textureRect;
		mUnityTexture = texture;
		mScaleWithResolution = scaleWithResolution;
		mResolutionSetting = new UnityQuadResolution();
		mColorRect = null;
    }
	
	/// <summary>
	/// With no texture, DoRender takes the color-material path, and the quad always scales with the
	/// reference layout.
	/// </summary>
	public UnityQuad(Rect destRect,Color color)
	{
		mDestRect = destRect;
		mTextureRect = new Rect(0,0,0,0);
		mUnityTexture = null;
		mScaleWithResolution = true;
		mResolutionSetting = new UnityQuadResolution();
		
		SetVertexColor(color);
	}
	
	/// <summary>
	/// Takes effect only when no ColorRect exists. After constructing a quad with red,
	/// SetVertexColor(blue) keeps red unless ClearVertexColor runs first.
	/// </summary>
	public virtual void SetVertexColor(Color color)
	{
		if( null == mColorRect )
			mColorRect = new ColorRect(color);
	}
	
	/// <summary>
	/// Creates a white ColorRect if none exists, then sets the alpha of all four corners while
	/// keeping their RGB values.
	/// </summary>
	public virtual void SetVertexAlpha(float alpha)
	{
		if(null == mColorRect)
			mColorRect = new ColorRect(Color.white);
		
		mColorRect.topLeft.a = alpha;
		mColorRect.topRight.a = alpha;
		mColorRect.bottomLeft.a = alpha;
		mColorRect.bottomRight.a = alpha;
	}
	
	/// <summary>
	/// Once cleared, a textured quad draws in white and a color-only quad draws nothing.
	/// </summary>
	public virtual void ClearVertexColor()
	{
		if(null != mColorRect)
			mColorRect = null;	
	}
	
	public virtual void SetResolutionAlign(UnityQuadAlign_Horizontal horizontal,UnityQuadAlign_Vertical vertical)
	{
		mResolutionSetting._AlignHorizontal = horizontal;
		mResolutionSetting._AlignVertical = vertical;
	}
	
	public virtual void SetResolutionSize(UnityQuadSize_Horizontal horizontal,UnityQuadSize_Vertical vertical)
	{
		mResolutionSetting._SizeHorizontal = horizontal;
		mResolutionSetting._SizeVertical = vertical;	
	}
	
	public virtual void DoRender()
	{
        Vector2 pointLT = default(Vector2);
        Vector2 pointRB = default(Vector2);
		// Scaled path: divide by the reference size. A rect at (600,180) sized 300×360 gives LT
		// (0.5, 0.75) and RB (0.75, 0.25).
		if(mScaleWithResolution)
		{
            pointLT = new Vector2(mDestRect.xMin / 1200f, 1 - mDestRect.yMin / 720f);
            pointRB = new Vector2(mDestRect.xMax / 1200f, 1 - mDestRect.yMax / 720f);
		}
		else
		{
			// Unscaled path: the rect stays in reference pixels, shifted or stretched by the
			// screen's extra size and then divided by the real size. At 1920 wide with Right
			// alignment, x grows by 720, which keeps the rect's distance from the right edge; Full
			// width adds the same 720 to the width.
			Rect rect  = mDestRect;
			
			if(mResolutionSetting._AlignHorizontal == UnityQuadAlign_Horizontal.Right)
				rect.x += Screen.width - 1200f;
			if(mResolutionSetting._AlignVertical == UnityQuadAlign_Vertical.Bottom)
				rect.y += Screen.height - 720f;
			if(mResolutionSetting._SizeHorizontal == UnityQuadSize_Horizontal.Full)
				rect.width  += Screen.width - 1200f;
			if(mResolutionSetting._SizeVertical == UnityQuadSize_Vertical.Full)
				rect.height += Screen.height - 720f;
			
            pointLT = new Vector2(rect.xMin / Screen.width, 1 - rect.yMin / Screen.height);
            pointRB = new Vector2(rect.xMax / Screen.width, 1 - rect.yMax / Screen.height);
		}
		
		// LoadIdentity discards any modelview set by SetupScaleMatrix while this quad is drawn, so
		// the mapping above is the only scaling applied. PopMatrix restores the caller's matrices
		// afterwards. Corners are emitted clockwise from the top-left.
		if( null != mUnityTexture )
		{
			mUnityTexture.SetActive();
			
			GL.PushMatrix();
			GL.LoadIdentity();
			GL.LoadOrtho();
			
			GL.Begin(GL.QUADS);
			
			GL.TexCoord2(mTextureRect.xMin,(1 - mTextureRect.yMin));
            GL.Color(null == mColorRect ? Color.white : mColorRect.topLeft);
            GL.Vertex(new Vector3(pointLT.x, pointLT.y));
			
			GL.TexCoord2(mTextureRect.xMax,(1 - mTextureRect.yMin));
            GL.Color(null == mColorRect ? Color.white : mColorRect.topRight);
            GL.Vertex(new Vector3(pointRB.x, pointLT.y));
			
			GL.TexCoord2(mTextureRect.xMax,(1 - mTextureRect.yMax));
            GL.Color(null == mColorRect ? Color.white : mColorRect.bottomRight);
            GL.Vertex(new Vector3(pointRB.x, pointRB.y));
			
			GL.TexCoord2(mTextureRect.xMin ,(1 - mTextureRect.yMax));
            GL.Color(null == mColorRect ? Color.white : mColorRect.bottomLeft);
            GL.Vertex(new Vector3(pointLT.x, pointRB.y));
			
			GL.End();
			GL.PopMatrix();
		}
		else
		{			
			// With neither a texture nor a ColorRect, nothing is drawn.
			if( null != mColorRect )
			{
				CreateColorMaterial();
				// SetPass has to come before GL.Begin so that the blended vertex-color shader is
				// active for the quad.
				mColorMaterial.SetPass(0);

				GL.PushMatrix();
				GL.LoadIdentity();
				GL.LoadOrtho();
				
				GL.Begin(GL.QUADS);
				
                GL.Color(mColorRect.topLeft);
                GL.Vertex(new Vector3(pointLT.x, pointLT.y));

                GL.Color(mColorRect.topRight);
                GL.Vertex(new Vector3(pointRB.x, pointLT.y));

                GL.Color(mColorRect.bottomRight);
                GL.Vertex(new Vector3(pointRB.x, pointRB.y));

                GL.Color(mColorRect.bottomLeft);
                GL.Vertex(new Vector3(pointLT.x, pointRB.y));

				GL.End();
				GL.PopMatrix();
			}
		}
	}
	
	/// <summary>
	/// Builds the material once from inline shader source that sets alpha blending, turns off depth
	/// writes and culling, and binds vertex color, so corner colors and alpha show through.
	/// HideAndDontSave keeps the material hidden and stops it being saved or unloaded with scenes.
	/// </summary>
	static void CreateColorMaterial()
	{
		if( null == mColorMaterial )
		{
			mColorMaterial = new Material( 	"Shader \"Lines/Colored Blended\" {" +
				"SubShader { Pass { " +
				" Blend SrcAlpha OneMinusSrcAlpha " +
				" ZWrite Off Cull Off Fog { Mode Off } " +
				" BindChannels {" +
				" Bind \"vertex\", vertex Bind \"color\", color }" +
				"} } }"
			);
			
			mColorMaterial.hideFlags = HideFlags.HideAndDontSave;
			mColorMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
		}
	}
}
