using System;

[Serializable]
public class GCGoldMode
{
}
