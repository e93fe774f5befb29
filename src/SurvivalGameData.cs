using System;

[Serializable]
public class SurvivalGameData
{
}
