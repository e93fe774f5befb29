using System;

[Serializable]
public class UipNewYearGiftBag : UiPage
{
}
