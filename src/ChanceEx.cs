using System;

[Serializable]
public class ChanceEx
{
}
