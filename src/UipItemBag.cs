using System;

[Serializable]
public class UipItemBag : UiPage
{
}
