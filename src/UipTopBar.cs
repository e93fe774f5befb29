using System;

[Serializable]
public class UipTopBar : UiPage
{
}
