using System;

[Serializable]
public class UIDraw
{
}
