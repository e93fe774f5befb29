using System;

[Serializable]
public class RankGameData
{
}
