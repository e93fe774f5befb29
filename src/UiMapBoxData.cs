using System;

[Serializable]
public class UiMapBoxData
{
}
