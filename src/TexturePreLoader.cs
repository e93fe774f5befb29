using System;
using System.Collections.Generic;
using UnityEngine;

// Sits on a node of the PreLoad object and holds the UI textures to preload (set in the scene).
[Serializable]
public class TexturePreLoader : MonoBehaviour
{
	public List<TextureLoaderInfo> mTextures = new List<TextureLoaderInfo>();

	public virtual List<TextureLoaderInfo> GetTextures()
	{
		return mTextures;
	}
}
