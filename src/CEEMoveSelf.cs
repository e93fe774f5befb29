using System;

[Serializable]
public class CEEMoveSelf
{
}
