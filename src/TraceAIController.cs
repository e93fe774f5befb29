using System;

[Serializable]
public class TraceAIController
{
}
