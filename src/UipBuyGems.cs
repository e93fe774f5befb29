using System;

[Serializable]
public class UipBuyGems : UiPage
{
}
