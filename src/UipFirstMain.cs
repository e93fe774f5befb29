using System;

[Serializable]
public class UipFirstMain : UiPage
{
}
