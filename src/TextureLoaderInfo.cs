using System;
using UnityEngine;

// One texture held by a TexturePreLoader, with the path it is looked up by.
[Serializable]
public class TextureLoaderInfo
{
	public string mPath;
	public Texture2D mTexture;
}
