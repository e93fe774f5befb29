using System;

[Serializable]
public class UipGiftHighCar : UiPage
{
}
