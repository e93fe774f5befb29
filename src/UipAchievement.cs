using System;

[Serializable]
public class UipAchievement : UiPage
{
}
