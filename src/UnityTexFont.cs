using System;

[Serializable]
public class UnityTexFont
{
}
