using System;

[Serializable]
public class UipWinnerList : UiPage
{
}
