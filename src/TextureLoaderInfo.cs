using System;

[Serializable]
public class TextureLoaderInfo
{
}
