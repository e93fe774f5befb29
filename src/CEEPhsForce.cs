using System;

[Serializable]
public class CEEPhsForce
{
}
