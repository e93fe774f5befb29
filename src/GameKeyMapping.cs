using System;

[Serializable]
public class GameKeyMapping
{
}
