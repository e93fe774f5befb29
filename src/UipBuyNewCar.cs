using System;

[Serializable]
public class UipBuyNewCar : UiPage
{
}
