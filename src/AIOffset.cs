using System;

[Serializable]
public class AIOffset
{
}
