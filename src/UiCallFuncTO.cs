using System;

[Serializable]
public class UiCallFuncTO
{
}
