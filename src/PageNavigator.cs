using System;

[Serializable]
public class PageNavigator
{
}
