using System;

[Serializable]
public class DelayTime3D
{
}
