using System;

[Serializable]
public class UiActionInterval
{
}
