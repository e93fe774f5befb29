using System;

[Serializable]
public class UiEaseSineIn
{
}
