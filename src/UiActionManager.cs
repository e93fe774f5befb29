using System;

[Serializable]
public class UiActionManager
{
}
