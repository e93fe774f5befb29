using System;

[Serializable]
public class CheckPointReader
{
}
