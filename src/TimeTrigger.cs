using System;

[Serializable]
public class TimeTrigger
{
}
