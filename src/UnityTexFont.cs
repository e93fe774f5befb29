using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The materials that draw font textures: one a text colour, made on first use and kept until the
/// game quits.
/// </summary>
[Serializable]
public class UnityTexFont
{
	protected const string FONT_SHADER = "GUI/Text Shader";

	protected Dictionary<Color, Material> mMaterials = new Dictionary<Color, Material>();

	public virtual Material GetUIDrawMaterial(Color color)
	{
		Material mat;
		if (mMaterials.TryGetValue(color, out mat) && mat)
		{
			return mat;
		}
		Shader shader = Shader.Find(FONT_SHADER);
		if (!shader)
		{
			return null;
		}
		mat = new Material(shader);
		mat.color = color;
		mMaterials[color] = mat;
		return mat;
	}

	public virtual void ApplicationQuit()
	{
		foreach (Material mat in mMaterials.Values)
		{
			if (mat)
			{
				UnityEngine.Object.Destroy(mat);
			}
		}
		mMaterials.Clear();
	}
}
