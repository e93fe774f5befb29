using System;

[Serializable]
public class UipGiftRole : UiPage
{
}
