using System;

[Serializable]
public class UiDelayTime
{
}
