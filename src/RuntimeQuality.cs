using System;

[Serializable]
public class RuntimeQuality
{
}
