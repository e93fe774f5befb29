using System;

[Serializable]
public class UipCharacter : UiPage
{
}
