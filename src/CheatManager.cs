using System;

[Serializable]
public class CheatManager
{
}
