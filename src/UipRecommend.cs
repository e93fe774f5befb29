using System;

[Serializable]
public class UipRecommend : UiPage
{
}
