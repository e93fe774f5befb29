/*
 * Holds a list of screen quads and a list of the textures this renderer created. Callers queue
 * quads through the AddQuad overloads, and DoRender draws them in insertion order. Quads stay
 * queued and are drawn again on every DoRender until ClearRenderList empties the list. The texture
 * methods only track references, and destroying one just drops it from the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UnityRenderer {
	
	List<UnityQuad> mQuadList;
	List<UnityTexture> mTextureList;
	
	public UnityRenderer ()
	{
		mQuadList = new List<UnityQuad>();
		mTextureList = new List<UnityTexture>();
	}
	
	public virtual UnityQuad AddQuad(Rect destRect, UnityTexture texture, bool scaleInResolution)
	{
		// A full 0..1 source rect maps the whole texture onto the quad.
		return AddQuad(destRect, new Rect(0,0,1,1), texture, scaleInResolution);
	}
	
	public virtual UnityQuad AddQuad(Rect destRect, Rect textureRect, UnityTexture texture, bool scaleInResolution)
	{
		UnityQuad quad = new UnityQuad(destRect, textureRect, texture, scaleInResolution);
		mQuadList.Add(quad);
		return quad;
	}
	
	public virtual UnityQuad AddQuad(Rect destRect, Rect textureRect, UnityTexture texture, bool scaleInResolution, float alpha)
	{
		UnityQuad quad = AddQuad(destRect, textureRect, texture, scaleInResolution);
		// Alpha is applied to the quad's vertices after the quad is already queued.
		quad.SetVertexAlpha(alpha);
		return quad;
	}
	
	public virtual UnityQuad AddQuad(Rect destRect, Color color)
	{
		UnityQuad quad = new UnityQuad(destRect, color);
		mQuadList.Add(quad);
		return quad;	
	}
	
	public virtual UnityQuad AddQuad(Rect destRect, Color color, float alpha)
	{
		UnityQuad quad = AddQuad(destRect, color);
		quad.SetVertexAlpha(alpha);
		return quad;	
	}
	
	public virtual int GetQuadCount()
	{
		return mQuadList.Count;
	}
	
	public virtual void DoRender()
	{
		foreach(UnityQuad quad in mQuadList)
		{
			quad.DoRender();	
		}
	}
	
	public virtual void ClearRenderList()
	{
		mQuadList.Clear();
	}
	
	public virtual UnityTexture CreateEmptyTexture()
	{
		// Returns the shared 1x1 clear texture, which is not added to the tracked list.
		return UnityTexture.CreateEmpty();
	}

	public virtual UnityTexture CreateTexture(string path, EUnityTexShader shader)
	{
		UnityTexture texture = new UnityTexture(path, shader);
		mTextureList.Add(texture);
		return texture;
	}
	
	public virtual UnityTexture CreateTexture(string path)
	{
		return CreateTexture(path, EUnityTexShader.Normal);
	}
	
	public virtual void DestroyTexture(UnityTexture texture)
	{
		mTextureList.Remove(texture);	
	}
	
	public virtual void DestroyAllTextures()
	{
		mTextureList.Clear();	
	}
}
