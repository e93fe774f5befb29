using System;

[Serializable]
public class UiEaseExpOut
{
}
