using System;

[Serializable]
public class CheckPoint
{
}
