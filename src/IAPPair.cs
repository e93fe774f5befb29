using System;

[Serializable]
public class IAPPair
{
}
