using System;

[Serializable]
public class StartPoint
{
}
