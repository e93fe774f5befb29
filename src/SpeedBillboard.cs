using System;

[Serializable]
public class SpeedBillboard
{
}
