using System;

[Serializable]
public class GCSurvival
{
}
