using System;

[Serializable]
public class CEEPhsVel
{
}
