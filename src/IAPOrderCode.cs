using System;

[Serializable]
public class IAPOrderCode
{
}
