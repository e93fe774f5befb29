/*
 * Defines small serializable UI value types: rectangles, offsets, sizes and scales with copy and
 * conversion constructors, plus page key settings. It also has texture helpers that report whether
 * a texture format carries alpha. The rectangle uses integer coordinates, with x,y as the left/top
 * corner and right and bottom computed as x+width and y+height.
 */
using UnityEngine;

[System.Serializable]
public class ForceAlphaBlend {
   public bool _isForce;
   public bool _alphablend;

   public ForceAlphaBlend ()
   {
   }

   /// <summary>
   /// other must not be null, since its fields are read directly.
   /// </summary>
   public ForceAlphaBlend( ForceAlphaBlend other )
   {
      _isForce = other._isForce;
      _alphablend = other._alphablend;
   }
}

[System.Serializable]
public class UiRect {
	public int x;
	public int y;
	public int width;
	public int height;
	
	public UiRect ()
	{		
		x = 0;
		y = 0;
		width = 0;
		height = 0;
	}
	
	
	public UiRect( UiRect  other) 
	{		
		x = other.x;
		y = other.y;
		width = other.width;
		height = other.height;
	}
	public UiRect (int posX,int posY,int w,int h)
	{
		x = posX;
		y = posY;
		width = w;
		height = h ;
	}
	
	/// <summary>
	/// The float rect is cast to int, which truncates toward zero: 2.7 becomes 2 and -1.5 becomes
	/// -1.
	/// </summary>
	public UiRect (Rect  rect)
	{
		x = (int)rect.x;
		y = (int)rect.y;
		width = (int)rect.width;
		height = (int)rect.height ;
	}
	
	
	public virtual  void  		SetSize(  int w , int h ) 
	{
		width = w;
		height = h;
	}
	
	
	public virtual  void  		SetSize(  UiSize size ) 
	{
		width = size.width;
		height = size.height;
	}
	
	public virtual  Rect  		ToRect(  ) 
	{
		
		return new Rect( x , y ,  width , height);
	}
	
	public virtual  bool  		IsPointInRect( Vector2  point ) 
	{
		// Edges are inclusive on every side: for (0,0,10,10) the points (0,0) and (10,10) are
		// inside and (10.5,5) is not.
		if( point.x < x || point.x >(x + width) || point.y < y || point.y > (y + height))
		{
			return false;
		}
		return true;
	}
	
	public virtual  bool  		IsPointInRect(  float  pnt_x , float  pnt_y ) 
	{
		if( pnt_x < x || pnt_x >(x + width) || pnt_y < y || pnt_y > (y + height))
		{
			return false;
		}
		return true;
	}
	
	
	public virtual  bool  		IsRectInRect( UiRect other  ) 
	{
		// Returns true whenever the two rectangles overlap or touch, not only when one contains
		// the other. Against (0,0,10,10), the rect (10,5,4,4) gives true because 10 > 10 fails,
		// while (11,5,4,4) gives false.
		if(( (other.x + other.width) < x) || (other.x > (x + width)) || 
		   ((other.y + other.height) < y) || (other.y > (y+height)) )
		{
			return false;
		}
		return true;
	}
	
	public virtual  bool  		IsRectInRect(  float r_x  , float  r_y  , float r_width   , float  r_height  ) 
	{
		if(( (r_x + r_width) < x) || (r_x > (x + width)) || 
		   ((r_y + r_height) < y) || (r_y > (y+height)) )
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Shifts the position only; the size is unchanged.
	/// </summary>
	public virtual  void  		Offset(  int posX , int posY ) 
	{
		x += posX;
		y += posY;
	}
	
	public virtual  int  		GetX(  ) 
	{
		return x;
	}
    	
	public virtual  int  		GetY(  ) 
	{
		return y;
	}
		
	
	public virtual  int  		GetWidth(  ) 
	{
		return width;
	}
	
	public virtual  int  		GetHeight(  ) 
	{
		return height;
	}
    
	
	public virtual  int  		GetLeft(  ) 
	{
		return x;
	}
	
	public virtual  int  		GetTop(  ) 
	{
		return y;
	}
	
	
	public virtual  int  		GetRight(  ) 
	{
		return x + width;
	}
	
	public virtual  int  		GetBottom(  )
	{
		return y + height;
	}
	
	
	public override string ToString ()
	{
		// Formats as 'x,y,width,height', e.g. '5,10,100,40'.
		return (((((((x + ",") + y) + ",") + width) + ",") + height));
	}
	
}

[System.Serializable]
public class UiOffset {
	public int x;
	public int y;
	
	public UiOffset ()
	{
		x = 0;
		y = 0;
	}
	
	public UiOffset (int  newX  ,  int  newY ) 
	{
		x = newX;
		y = newY;
	}
	
	public UiOffset (UiOffset  other ) 
	{
		x = other.x;
		y = other.y;
	}
	
	public UiOffset (Vector2  vec ) 
	{
		// Components are truncated toward zero.
		x = (int)vec.x;
		y = (int)vec.y;
	}
	
	public virtual  Vector2  		GetVector(  ) 
	{
		return new Vector2( (float)x, (float)y);
	}
	
}


[System.Serializable]
public  class  UiSize {
	public int width;
	public int height;
	
	
	public UiSize() {
		width = 0;
		height =0;
	}
	
	public  UiSize( UiSize other ) 
	{
		width = other.width;
		height = other.height;
	}
	
	
	public UiSize( int  w ,  int  h) 
	{
		width = w;
		height = h;
	}
	
	public virtual int GetWidth() {
		return width;
	}
	
	public virtual int GetHeight() {
		return height;
	}

    public virtual Vector2 Vector2
	{
    	get
    	{
			// Builds a new Vector2 from the integer size on each read.
			return new Vector2(System.Convert.ToSingle(width), System.Convert.ToSingle(height));
    	}
	}
}


[System.Serializable]
public  class  UiScale {
	public float  mWidth;	//宽度
	public float mHeigth;	//高度
	
	public UiScale( float w , float h  )
	{
		mWidth = w;
		mHeigth = h;
	}
	
	public UiScale( UiScale  other  )
	{
		mWidth = other.mWidth;
		mHeigth = other.mHeigth;
	}
	
	public virtual  bool  		IsVaild(  ) 
	{
		// Invalid only when both dimensions are zero; a single zero dimension still passes here,
		// and the per-axis checks report it separately.
		if( (mWidth == 0) &&
		    (mHeigth == 0))
		{
			return false;
		}
		
		return true;
	}
	
	public virtual  bool  		IsScaleWidthVaild(  )
	{
		if( mWidth == 0)
		{
			return false;
		}
		return true;
	}
	
	
	public virtual  bool  		IsScaleHeigthVaild(  )
	{
		if( mHeigth == 0)
		{
			return false;
		}
		return true;
	}
	
	
	public virtual  float  		GetWidth(  )
	{
		return mWidth;
	}
	
	public virtual  float  		GetHeight(  )
	{
		return mHeigth;
	}
	
	public virtual  void  		SetWidth(  float w )
	{
		mWidth = w;
	}
	
	public virtual  void  		SetHeight(  float  h )
	{
		mHeigth = h;
	}
}

[System.Serializable]
public class UiPageGameKey
{
	public EInputKey	mKey;
	public UiPageGameKeyState mState;
	
	public UiPageGameKey ()
	{
	}
	
	public virtual  EInputKey  		GetKey(  ) 
	{
		return mKey;
	}
	
	public virtual  UiPageGameKeyState  		GetState(  ) 
	{
		return mState;
	}
	
	
}

[System.Serializable]
public class UiPageGameKeySettting
{
	public bool mNotifyGameKey;
	public UiPageGameKey[] mKeyList;
	
	public UiPageGameKeySettting ()
	{
	}
	
}


[System.Serializable]
public  class   UiDefine {
	[System.NonSerialized]
	public const int FONE_SIZE = 16;
	
	public UiDefine(){}
	
	public static bool  		TexHasAlpha(  Texture2D  tex ) 
	{
		// Unity's object-to-bool conversion is false for null and for destroyed textures.
		if(!tex)
		{			
			return false;
		}
				
		// Only the listed formats count as having alpha; any other format returns false.
		switch(tex.format)
		{
		case TextureFormat.ARGB32:
		case TextureFormat.ARGB4444:
		case TextureFormat.RGBA32:
		case TextureFormat.Alpha8:
		case TextureFormat.PVRTC_RGBA2:
		case TextureFormat.PVRTC_RGBA4:
		case TextureFormat.ATC_RGBA8:
		case TextureFormat.DXT5:		
			return true;
		}
			
		return false;
	}
	
	public static bool  		TexHasAlpha(  RenderTexture  tex ) 
	{
		if(!tex)
		{			
			return false;
		}
				
		switch(tex.format)
		{
		// Only ARGB32 render textures report alpha.
		case RenderTextureFormat.ARGB32:		
			return true;
		}
			
		return false;
	}
	
	public static bool  		TexHasAlpha(  Texture  tex ) 
	{
		if(!tex)
		{			
			return false;
		}
		
		// Dispatch uses the exact runtime type, so a subclass of Texture2D or RenderTexture, or
		// any other texture kind, returns false.
		if(tex.GetType() == typeof(Texture2D))
		{	
			Texture2D tex2 = tex as Texture2D;
			if(tex2)
			{
				return TexHasAlpha(tex2);
			}
		}
		else if(tex.GetType()== typeof(RenderTexture))
		{
			RenderTexture rTex2 = tex as RenderTexture;
			if(rTex2)
			{
				return TexHasAlpha(rTex2);
			}
		}
		
		return false;
	}
	
	
 		
	
}
