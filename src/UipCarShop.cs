using System;

[Serializable]
public class UipCarShop : UiPage
{
}
