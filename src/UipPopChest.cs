using System;

[Serializable]
public class UipPopChest : UiPage
{
}
