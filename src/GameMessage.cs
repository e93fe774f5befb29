using System;

[Serializable]
public class GameMessage
{
}
