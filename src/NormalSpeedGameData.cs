using System;

[Serializable]
public class NormalSpeedGameData
{
}
