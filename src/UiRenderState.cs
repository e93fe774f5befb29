using System;

[Serializable]
public class UiRenderState
{
}
