using System;

[Serializable]
public class UipSuperGiftBag : UiPage
{
}
