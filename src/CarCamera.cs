using System;

[Serializable]
public class CarCamera
{
}
