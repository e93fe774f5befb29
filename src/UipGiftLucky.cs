using System;

[Serializable]
public class UipGiftLucky : UiPage
{
}
