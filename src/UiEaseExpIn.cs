using System;

[Serializable]
public class UiEaseExpIn
{
}
