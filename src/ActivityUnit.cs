using System;

[Serializable]
public class ActivityUnit
{
}
