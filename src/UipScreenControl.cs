using System;

[Serializable]
public class UipScreenControl : UiPage
{
}
