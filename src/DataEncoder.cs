using System;

[Serializable]
public class DataEncoder
{
}
