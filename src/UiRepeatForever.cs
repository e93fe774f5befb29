using System;

[Serializable]
public class UiRepeatForever
{
}
