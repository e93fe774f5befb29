using System;

[Serializable]
public class UipEliminate : UiPage
{
}
