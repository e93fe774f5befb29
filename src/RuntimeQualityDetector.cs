using System;

[Serializable]
public class RuntimeQualityDetector
{
}
