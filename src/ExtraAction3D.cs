using System;

[Serializable]
public class ExtraAction3D
{
}
