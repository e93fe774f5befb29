using System;

[Serializable]
public class EliminateGameData
{
}
