using System;

[Serializable]
public class UipRoleLittleBearGiftBag : UiPage
{
}
