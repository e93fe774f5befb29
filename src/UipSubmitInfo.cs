using System;

[Serializable]
public class UipSubmitInfo : UiPage
{
}
