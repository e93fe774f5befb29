using System;

[Serializable]
public class UiCallFunc
{
}
