using System;

[Serializable]
public class NetGlobal
{
}
