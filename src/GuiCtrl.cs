/*
 * Decides whether a texture should be drawn with alpha blending: a forced setting wins, and
 * otherwise the answer comes from whether the texture's pixel format carries an alpha channel.
 * Both format checks treat a missing texture as having no alpha.
 */
using System;
using UnityEngine;
//GUI绘制控制
[Serializable]
public class GuiCtrl : MonoBehaviour
{
	public static bool GetAlphablend(Texture2D tex, ForceAlphaBlend setting)
	{
		bool alpha;

		// A forced setting with _alphablend false returns false even for an RGBA32 texture.
		if(setting._isForce)
		{
			alpha = setting._alphablend;
		}
		else if(HasAlpha(tex))
		{
			alpha = true;
		}
		else
		{
			alpha = false;
		}

		return alpha;
	}

	public static bool HasAlpha(Texture2D tex)
	{
		if(!tex)
		{
			return false;
		}

		switch(tex.format)
		{
            case TextureFormat.Alpha8:
            case TextureFormat.ARGB4444:
            case TextureFormat.RGBA32:
            case TextureFormat.ARGB32:
            case TextureFormat.DXT5:
            case TextureFormat.PVRTC_RGBA2:
            case TextureFormat.PVRTC_RGBA4:
            case TextureFormat.ATC_RGBA8:
				return true;
		}

		return false;
	}

	public static bool HasAlpha(RenderTexture tex)
	{
		if(!tex)
		{
			return false;
		}

		switch(tex.format)
		{
            case RenderTextureFormat.ARGB32:
				return true;
		}

		return false;
	}
};//public class GuiCtrl : MonoBehaviour
