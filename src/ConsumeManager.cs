using System;

[Serializable]
public class ConsumeManager
{
}
