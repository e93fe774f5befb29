using System;

[Serializable]
public class CarCPAI
{
}
