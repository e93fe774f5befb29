using System;

[Serializable]
public class NetMessage
{
}
