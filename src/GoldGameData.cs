using System;

[Serializable]
public class GoldGameData
{
}
