using System;

[Serializable]
public class CarCPHinder
{
}
