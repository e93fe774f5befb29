using System;

[Serializable]
public class TagObjectParam
{
}
