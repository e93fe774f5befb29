using System;

[Serializable]
public class CEERotate
{
}
