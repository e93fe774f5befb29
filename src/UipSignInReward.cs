using System;

[Serializable]
public class UipSignInReward : UiPage
{
}
