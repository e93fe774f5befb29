using System;

[Serializable]
public class destroyThisTimed
{
}
