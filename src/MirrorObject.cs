using System;

[Serializable]
public class MirrorObject
{
}
