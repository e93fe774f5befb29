using System;

[Serializable]
public class UipBuyItems : UiPage
{
}
