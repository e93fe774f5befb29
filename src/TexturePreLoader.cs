using System;

[Serializable]
public class TexturePreLoader
{
}
