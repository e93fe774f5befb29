using System;

[Serializable]
public class TraceHostPlayerController
{
}
