using System;

[Serializable]
public class Skidmarks
{
}
