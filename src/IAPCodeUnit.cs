using System;

[Serializable]
public class IAPCodeUnit
{
}
