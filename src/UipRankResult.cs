using System;

[Serializable]
public class UipRankResult : UiPage
{
}
