using System;

[Serializable]
public class DebugLog
{
}
