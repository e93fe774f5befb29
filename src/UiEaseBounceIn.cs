using System;

[Serializable]
public class UiEaseBounceIn
{
}
