using System;

[Serializable]
public class UipRoleQiangGiftBag : UiPage
{
}
