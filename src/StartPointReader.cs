using System;

[Serializable]
public class StartPointReader
{
}
