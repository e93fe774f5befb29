using System;

[Serializable]
public class UipTutorialMask : UiPage
{
}
