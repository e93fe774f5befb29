using System;

[Serializable]
public class UipTestDrive : UiPage
{
}
