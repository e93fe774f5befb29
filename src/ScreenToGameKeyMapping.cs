using System;

[Serializable]
public class ScreenToGameKeyMapping
{
}
