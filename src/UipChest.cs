using System;

[Serializable]
public class UipChest : UiPage
{
}
