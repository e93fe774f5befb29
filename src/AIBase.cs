using System;

[Serializable]
public class AIBase
{
}
