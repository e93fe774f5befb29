using System;

[Serializable]
public class UnityFontTexture
{
}
