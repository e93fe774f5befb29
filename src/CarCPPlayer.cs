using System;

[Serializable]
public class CarCPPlayer
{
}
