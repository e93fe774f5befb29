using System;

[Serializable]
public class UiManager
{
}
