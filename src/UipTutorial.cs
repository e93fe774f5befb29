using System;

[Serializable]
public class UipTutorial : UiPage
{
}
