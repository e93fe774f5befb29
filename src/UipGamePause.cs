using System;

[Serializable]
public class UipGamePause : UiPage
{
}
