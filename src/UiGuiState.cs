using System;

[Serializable]
public class UiGuiState
{
}
