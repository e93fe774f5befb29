using System;

[Serializable]
public class UipActiveExchange : UiPage
{
}
