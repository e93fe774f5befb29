using System;

[Serializable]
public class UipCustomService : UiPage
{
}
