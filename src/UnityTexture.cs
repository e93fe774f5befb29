/*
 * Wraps a texture in a material built from one of a fixed set of shaders, which are looked up by
 * EUnityTexShader and cached in a static array. A texture comes either from a resource path
 * through LoadFromResource or as a shared 1x1 clear pixel through CreateEmpty. Each instance takes
 * at most one material and logs an error on a second load. InitShader must run before any load,
 * since GetShader indexes the cache directly. SetActive binds the material's first pass for
 * drawing.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class UnityTexture {
	[NonSerialized]
	static Shader[]				mShader;
	
	[NonSerialized]
	static UnityTexture			mEmptyTexture;
	
	int	mWidth;
	int mHeight;
	Material mMaterial;
		
	public UnityTexture()
	{
	}
	
	public UnityTexture(string path, EUnityTexShader shader)
	{
		LoadFromResource(path, shader);	
	}

	public static UnityTexture CreateEmpty()
	{
		// Built once and then shared by every caller.
		if(mEmptyTexture == null)
		{
			mEmptyTexture = new UnityTexture();
			mEmptyTexture.CreateEmptyTexture();
		}
		return mEmptyTexture;
	}
	
	public virtual void CreateEmptyTexture()
	{
		if(mMaterial)
		{
			Debug.LogError("already load material!!");	
			return;
		}
		// One transparent RGBA32 pixel with mipmaps, paired with the alpha-blend shader.
		Texture2D t = new Texture2D(1, 1, TextureFormat.RGBA32, true);
		t.SetPixel(0,0,Color.clear);
		t.Apply();
		if(!t)
			return;
		
		mWidth = t.width;
		mHeight = t.height;
		Shader shader = GetShader(EUnityTexShader.AlphaBlend);
		if(!shader)
		{
			Debug.LogError("Can't Find shader: " + EUnityTexShader.AlphaBlend);
		}
		else
		{
			mMaterial = new Material(shader);
			mMaterial.mainTexture = t;
		}		
	}
	
	public virtual void LoadFromResource(string path, EUnityTexShader shader)
	{
		if(mMaterial)
		{
			Debug.LogError("already load material!!");	
			return;
		}
		Texture2D t = ObjectLoader.LoadTexture2D(path);
		// On a failed load the size stays 0 and mMaterial stays null; SetActive and SetMatColor
		// need a material.
		if(!t)
		{
			Debug.LogError("Can't load texture " + path);
		}
		else
		{
			mWidth = t.width;
			mHeight = t.height;
			Shader shaderObj = GetShader(shader);
			if(!shaderObj)
			{
				Debug.LogError("Can't Find shader: " + shader);
			}
			else
			{
				mMaterial = new Material(shaderObj);
				mMaterial.mainTexture = t;
			}
		}
	}
	
	public virtual void SetMatColor(Color col)
	{
		mMaterial.SetColor("_TintColor", col);
	}
	
	public virtual void SetActive()
	{
		mMaterial.SetPass(0);	
	}
	
	public virtual int GetWidth()
	{
		return mWidth;
	}
	
	public virtual int GetHeight()
	{
		return mHeight;
	}
	
	public virtual float GetWidth_f()
	{
		return (float)mWidth;
	}
	
	public virtual float GetHeight_f()
	{
		return (float)mHeight;
	}
	
	public static void InitShader()
	{
		if(mShader != null)
			return;
		// Five slots, one for each shader named in GetShaderName, all empty until GetShader first
		// asks for that kind.
		mShader = new Shader[5];
		for(int i = 0; i < 5; ++i)
		{
			mShader[i] = null;
		}
	}
	
	static Shader GetShader(EUnityTexShader shader)
	{
		Shader retShader;
		// A null slot means the shader has not been found yet; Shader.Find then fills it, and a
		// failed find leaves it null, so the lookup runs again next time.
		if(mShader[(int)shader])
		{
			retShader = mShader[(int)shader];
		}
		else
		{
			mShader[(int)shader] = Shader.Find(GetShaderName(shader));
			retShader = mShader[(int)shader];
		}
		return retShader;
	}
	
	static string GetShaderName(EUnityTexShader shader)
	{
		switch(shader)
		{
		case EUnityTexShader.Normal:
			return "FendaVex/Script/EffectTexture";
		case EUnityTexShader.AlphaBlend:
			return "FendaVex/Script/EffectTextureAlphaBlend";
		case EUnityTexShader.AlphaBlend_VertexAlpha:
			return "FendaVex/Script/EffectTextureAlphaBlend_VertexAlpha";
		case EUnityTexShader.AlphaBlend_VertexColor:
			return "FendaVex/Script/EffectTextureAlphaBlend_VertexColor";
		case EUnityTexShader.Additive:
			return "FendaVex/Script/EffectTextureAdditive";
		default:
			return "FendaVex/Script/EffectTexture";
		}
	}
}
